/*
 * Emits a steady trickle of glow particles around the owning object, with the texture chosen from
 * the glow type. Start fixes the emission ranges and sizes the particle cache before calling the
 * base Start. Update adds a burst at a random point near the object each time the 0.1-second timer
 * finishes. InitializeParticle makes each particle slow down over its lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class GlowbParticleSystem : ParticleSystem
	{
		protected Timer timer;

		protected GlowType glowType;
		public GlowType GlowType { get { return this.glowType; } set { this.glowType = value; } }

		public GlowbParticleSystem() : base()
		{
			this.timer = new Timer(0.1f);
		}

		public string ParticleTextureName { get { return this.textureFilename; } set { this.textureFilename = value; } }

		public override void Start()
		{
			this.textureFilename = Core.GetGlowbParticleTextureName(this.glowType);
			this.minNumParticles = 2;
			this.maxNumParticles = 10;
			this.minInitialSpeed = 10.0f;
			this.maxInitialSpeed = 50.0f;
			this.minAcceleration = 0.0f;
			this.maxAcceleration = 0.0f;
			this.minLifetime = 0.25f;
			this.maxLifetime = 1.0f;
			this.minScale = 0.05f;
			this.maxScale = 0.35f;
			this.angle = 0.0f;
			this.angleRange = 360.0f;
			this.positionVariation = new Vector2(24, 24);
			this.relative = true;
			this.timer.Reset();
			// The cache holds maxLifetime divided by the emission interval, 1.0 / 0.1 = 10, and is
			// set before base.Start is called.
			this.particleCacheSize = (int)(this.maxLifetime / this.timer.Time);
			base.Start();
		}

		public override void Update(float time)
		{
			base.Update(time);

			this.timer.Update(time);
			if(this.timer.Finished)
			{
				this.timer.Reset();

				Vector2 location = Vector2.Zero;
				// The point lies within ±24 of the object's position on each axis and is then
				// shifted by the parents' combined offset.
				location.X = Core.RandomBetween(this.gameObject.Position.X - this.positionVariation.X, this.gameObject.Position.X + this.positionVariation.X);
				location.Y = Core.RandomBetween(this.gameObject.Position.Y - this.positionVariation.Y, this.gameObject.Position.Y + this.positionVariation.Y);
				this.AddParticles(location + this.gameObject.GetTotalParentOffset());
			}
		}

		protected override void InitializeParticle(Particle p, Vector2 where)
		{
			base.InitializeParticle(p, where);

			// The acceleration opposes the velocity with magnitude speed/lifetime, so under
			// constant acceleration a particle stops just as it expires; velocity 40 with lifetime
			// 0.5 gives acceleration -80.
			p.Acceleration = -p.Velocity / p.Lifetime;
		}
	}
}
