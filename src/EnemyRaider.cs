/*
 * A raider enemy flies to the home object, stops, drains glow power from the director and then
 * turns back out. Update steps a mode machine through ProceedToTarget, Decelerating, Stealing,
 * Accelerating and HeadingHome. After the mode step it sets the sprite rotation and glow tint and
 * calls StandardMove. The glow child's alpha shows how full the raider is, and its particle beam
 * emits only while stealing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class EnemyRaider
        : EnemyGrunt
    {
        public int RaiderStealRate
        {
            get { return raiderStealRate; }
            set { raiderStealRate = value; }
        }
        private int raiderStealRate = 33;

        public int RaiderStealCapacity
        {
            get { return raiderStealCapacity; }
            set { raiderStealCapacity = value; }
        }
        private int raiderStealCapacity = 250;

        private float glowStolen;
        private RaiderMode raiderMode;
        private byte raiderGlowAlpha;
        private Timer drainTimer;
        private SoundEffect raiderSound;
        private SoundEffectInstance raiderSoundInstance;
        private Sprite glow;
        private GameObject home;
        RaiderStealBeamParticleSystem particles;

        public EnemyRaider()
            : base()
        {
            drainTimer = new Timer(0.5f);
            raiderSound = Engine.Load<SoundEffect>("audio/SoundSnap/blat_raider");
            raiderSoundInstance = raiderSound.CreateInstance();
        }

        public override void Start()
        {
            base.Start();
            glow = gameObject.GetComponentInChildren<Sprite>(Template.EnemyHealthGlow);
            home = SceneManager.GetGameObject(Template.Home);
            particles = gameObject.GetComponentInChildren<RaiderStealBeamParticleSystem>();
            particles.AllowNewParticles = false;
            drainTimer.Reset();
            raiderMode = RaiderMode.ProceedToTarget;
            glowStolen = 0.0f;
        }

        public override void Update(float time)
        {
            // Don't update if an early termination condition is met.
            if (!CheckGameConstraints())
                return;

            if (raiderMode == RaiderMode.ProceedToTarget)
            {
                // Switches to braking once within 200 units of home, compared as a squared
                // distance of 40000.
                if (Vector2.DistanceSquared(gameObject.Position, home.Position) < Math.Pow(200, 2))
                {
                    raiderMode = RaiderMode.Decelerating;
                }
                else
                {
                    direction = home.Position - gameObject.Position;
                    direction.Normalize();
                }
            }
            else if (raiderMode == RaiderMode.Decelerating)
            {
                // Speed changes by a fixed 0.5 per update and is not scaled by time, so the
                // braking distance depends on the frame rate.
                speed -= 0.5f;
                if (speed <= 0)
                {
                    raiderMode = RaiderMode.Stealing;
                    speed = 0;
                    raiderGlowAlpha = 0;
                    particles.AllowNewParticles = true;
                    AudioManager.Play(raiderSound);
                }
            }
            else if (raiderMode == RaiderMode.Stealing)
            {
                // Steal until glow is done.
                float amount = raiderStealRate * time;
                // Stealing ends when capacity is reached or when the director holds less than this
                // update's amount; at 33 per second, a capacity of 250 takes about 7.6 seconds to
                // fill.
                if (glowStolen < raiderStealCapacity && director.GlowPower >= amount)
                {
                    glowStolen += amount;
                    // Maps the fill fraction to a byte alpha; for example, 125 stolen of 250 gives
                    // 127.
                    raiderGlowAlpha = (byte)((glowStolen / raiderStealCapacity) * 255);
                    director.GlowPower -= amount;
                }
                else
                {
                    raiderMode = RaiderMode.Accelerating;
                    // Reverses the last heading toward home so the raider leaves the way it came.
                    direction = -direction;
                    particles.AllowNewParticles = false;
                }
            }
            else if (raiderMode == RaiderMode.Accelerating)
            {
                speed += 0.5f;
                if (speed >= originalSpeed)
                {
                    // HeadingHome has no branch of its own, so from here on direction and speed
                    // stay fixed and only rotation, glow tint and movement update.
                    raiderMode = RaiderMode.HeadingHome;
                    speed = originalSpeed;
                }
            }

            // Atan2 gives the heading in radians from the x axis, and the extra 90 degrees turns
            // the sprite a quarter turn from that angle.
            sprite.Rotation = (float)Math.Atan2(direction.Y, direction.X) + MathHelper.ToRadians(90.0f);
            glow.Color = Color.White * (raiderGlowAlpha / 255.0f);

            StandardMove(time, 22.0f);
        }

        protected void SetLevelBasedParameters()
        {

        }
    }
}
