/*
 * Streams small particles from the home object to a raider. Every timer period it emits a burst
 * near the home, aims each particle at the raider and shortens its life so it ends on arrival.
 */
using System;
using Microsoft.Xna.Framework;

namespace Glowbz
{
    // The beam of glow that a raider draws from home to itself.
    public class RaiderStealBeamParticleSystem
        : ParticleSystem
    {
        protected Timer timer;
        private GameObject home;

        public RaiderStealBeamParticleSystem()
        {
            // The emission period given to the timer is 1/30 s.
            timer = new Timer(1.0f / 30.0f);
        }

        public override void Start()
        {
            home = SceneManager.GetGameObject(Template.Home);
            textureFilename = "textures/particles/particle_blue_small";
            minNumParticles = 2;
            maxNumParticles = 5;
            minInitialSpeed = 150;
            maxInitialSpeed = 250;
            minLifetime = 0.5f;
            maxLifetime = 1.5f;
            minScale = 0.2f;
            maxScale = 0.6f;
            positionVariation = new Vector2(16, 16);
            timer.Reset();
            // About maxLifetime divided by the period, truncated, so near 45 bursts can be alive
            // at once; base.Start multiplies this by maxNumParticles to size the pool, so it must
            // be set first.
            particleCacheSize = (int)(maxLifetime / timer.Time);
            base.Start();
        }

        public override void Update(float time)
        {
            // Existing particles move before a new burst is added, so new ones do not advance this
            // frame.
            base.Update(time);

            timer.Update(time);

            if (timer.Finished)
            {
                timer.Reset();

                Vector2 position = Vector2.Zero;
                position.X = Core.RandomBetween(home.Position.X - positionVariation.X, home.Position.X + positionVariation.X);
                position.Y = Core.RandomBetween(home.Position.Y - positionVariation.Y, home.Position.Y + positionVariation.Y);
                AddParticles(position);
            }
        }

        // Sends the particle to the raider, to end there.
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            Vector2 toRaider = gameObject.Position + gameObject.GetTotalParentOffset() - where;
            float speed = p.Velocity.Length();
            p.Velocity = Vector2.Normalize(toRaider) * speed;
            // Acceleration stays zero here, so the flight is straight at constant speed: at speed
            // 200 and 300 away the particle dies after min(life, 1.5 s), at the raider's position
            // at the time of emission.
            p.Lifetime = Math.Min(p.Lifetime, toRaider.Length() / speed);
        }
    }
}
