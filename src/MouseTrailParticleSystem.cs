#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the particle trail effect behind the mouse.
    /// </summary>
    public class MouseTrailParticleSystem : ParticleSystem {
        #region Fields
        protected Timer timer;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the name of the particle.
        /// </summary>
        public string ParticleName {
            get { return textureFilename; }
            set { textureFilename = value; }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the MouseTrailParticleSystem class.
        /// </summary>
        public MouseTrailParticleSystem(string particle) {
            textureFilename = particle;
            // The timer interval is 1/60 second of game time.
            timer = new Timer(1.0f / 60.0f);
        }

        //--------------------------------------------------------------------------
        
		/// <summary>
		/// Initializes the GameComponent and its default values.
		/// </summary>
        public override void Start() {
            minNumParticles = 5;
            maxNumParticles = 10;
            minInitialSpeed = 5.0f;
            maxInitialSpeed = 25.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.25f;
            maxLifetime = 0.75f;
            minScale = 0.15f;
            maxScale = 0.5f;
            angle = 0.0f;
            angleRange = 360.0f;
            positionVariation = new Vector2(2.0f, 2.0f);
            relative = false;
            timer.Reset();

            // Sized for the bursts emitted over one maximum lifetime: 0.75 / (1/60) is about 45.
            // The cast drops any fraction.
            particleCacheSize = (int)(maxLifetime / timer.Time);

            base.Start();
        }

        //--------------------------------------------------------------------------
        
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            base.Update(time);

            timer.Update(time);

            // At most one burst is emitted per Update, however much time has passed.
            if (timer.Finished) {

                timer.Reset();

                Vector2 position = Vector2.Zero;
                // Each burst is jittered by up to 2 units on each axis around the object.
                position.X = Core.RandomBetween(gameObject.Position.X - positionVariation.X, gameObject.Position.X + positionVariation.X);
                position.Y = Core.RandomBetween(gameObject.Position.Y - positionVariation.Y, gameObject.Position.Y + positionVariation.Y);
                // The parent offset is added so particles appear where the object sits within its
                // parents.
                AddParticles(position + gameObject.GetTotalParentOffset());
            }

        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Initializes the particle's values.
        /// </summary>
        /// <param name="p">A particle.</param>
        /// <param name="where">The position to emit the particle.</param>
        protected override void InitializeParticle(Particle p, Vector2 where) {
            base.InitializeParticle(p, where);

            // Deceleration equal to velocity over lifetime brings a particle to rest as it
            // expires. A velocity of 20 units/s over 0.5 s gives -40 units/s².
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
