/*
 * Emits a continuous trail of particles, with a texture set by the constructor or ParticleName. A
 * burst is added at a jittered position around the object each time a 1/60-second timer runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class PlayerTrailParticleSystem
        : ParticleSystem
    {
        public string ParticleName
        {
            get { return textureFilename; }
            set { textureFilename = value; }
        }

        protected Timer timer;

        public PlayerTrailParticleSystem(string particle)
        {
            textureFilename = particle;
            timer = new Timer(1.0f / 60.0f);
        }

        public override void Start()
        {
            minNumParticles = 10;
            maxNumParticles = 30;
            minInitialSpeed = 5;
            maxInitialSpeed = 25;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 0.05f;
            maxLifetime = 0.25f;
            minScale = 0.05f;
            maxScale = 0.5f;
            angle = 0;
            angleRange = 360;
            positionVariation = new Vector2(2, 2);
            relative = false;
            timer.Reset();
            // This is maxLifetime over the emit interval, truncated by the cast: 0.25 / (1/60) is
            // about 15.
            particleCacheSize = (int)(maxLifetime / timer.Time);
            base.Start();
        }

        public override void Update(float time)
        {
            base.Update(time);

            timer.Update(time);

            // The timer is reset only after it finishes, so at most one burst is added per update,
            // even when an update spans several intervals.
            if (timer.Finished)
            {
                timer.Reset();

                Vector2 position = Vector2.Zero;
                position.X = Core.RandomBetween(gameObject.Position.X - positionVariation.X, gameObject.Position.X + positionVariation.X);
                position.Y = Core.RandomBetween(gameObject.Position.Y - positionVariation.Y, gameObject.Position.Y + positionVariation.Y);
                // The jittered position is shifted by the object's total parent offset before
                // emission.
                AddParticles(position + gameObject.GetTotalParentOffset());
            }
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Acceleration opposes the starting velocity, so each particle slows to a stop at the
            // end of its lifetime.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
