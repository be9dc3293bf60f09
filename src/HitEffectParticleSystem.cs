/*
 * Emits a short burst of hit sparks. For 0.25 seconds after Start it adds particles at a jittered
 * spot around the object on each update, then calls Destroy once no particle is active.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class HitEffectParticleSystem
        : ParticleSystem
    {
        protected Timer timer;

        public HitEffectParticleSystem()
        {
            timer = new Timer(0.25f);
        }

        public override void Start()
        {
            textureFilename = "textures/particles/particle_hit_sparks";
            minNumParticles = 15;
            maxNumParticles = 20;
            minInitialSpeed = 150;
            maxInitialSpeed = 250;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 0.15f;
            maxLifetime = 0.5f;
            minScale = 0.1f;
            maxScale = 0.5f;
            minRotationSpeed = -MathHelper.ToRadians(45.0f);
            maxRotationSpeed = MathHelper.ToRadians(45.0f);
            angle = 0;
            angleRange = 360;
            positionVariation = new Vector2(3, 3);
            timer.Reset();
            // The cache size is maxLifetime over the emit duration, truncated: 0.5 / 0.25 gives 2.
            particleCacheSize = (int)(maxLifetime / timer.Time);
            base.Start();
        }

        public override void Update(float time)
        {
            base.Update(time);

            timer.Update(time);

            // Emission stops for good once the timer finishes, since the timer is never reset
            // here.
            if (!timer.Finished)
            {
                Vector2 position = Vector2.Zero;
                position.X = Core.RandomBetween(gameObject.Position.X - positionVariation.X, gameObject.Position.X + positionVariation.X);
                position.Y = Core.RandomBetween(gameObject.Position.Y - positionVariation.Y, gameObject.Position.Y + positionVariation.Y);
                AddParticles(position);
            }

            // Checked after emitting, so the first update's particles keep the object alive. If
            // that first update alone outlasts the timer, nothing is emitted and Destroy is called
            // at once.
            if (ActiveParticles == 0)
            {
                Destroy();
            }
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // A constant acceleration opposite the velocity, sized so speed reaches zero as the
            // particle's lifetime ends.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
