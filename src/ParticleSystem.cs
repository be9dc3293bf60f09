/*
 * Keeps a fixed pool of particles for one game object, refills dead slots when AddParticles emits
 * a burst, moves live ones in Update and draws them additively with a fade in and out. Subclasses
 * fill the protected settings and then call Start, which loads the texture and sizes the pool.
 * Start must run first, because before it the pool is empty and the texture unset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class Particle
	{
		public Vector2 Position;
		public Vector2 Velocity;
		public Vector2 Acceleration;
		public float Lifetime;
		public float TimeSinceStart;
		public float Scale;
		public float Rotation;
		public float RotationSpeed;
		/// <summary>
		/// A new particle, with both times at zero, counts as dead, and so does one whose age has
		/// reached its lifetime.
		/// </summary>
		public bool Active { get { return this.TimeSinceStart < this.Lifetime; } }
	}

	/// <summary>
	/// Emits particles whose look and motion the subclasses set in Start, and draws them additively
	/// </summary>
	public class ParticleSystem : DrawableGameComponent
	{
		protected string textureFilename;
		protected Texture2D texture;
		protected int minNumParticles, maxNumParticles;
		protected float minInitialSpeed, maxInitialSpeed;
		protected float minAcceleration, maxAcceleration;
		protected float minLifetime, maxLifetime;
		protected float minScale, maxScale;
		protected float minRotationSpeed, maxRotationSpeed;
		/// <summary>
		/// Angles are in degrees and particles leave within angleRange centered on angle, e.g. 90
		/// and 30 give 75 to 105.
		/// </summary>
		protected float angle, angleRange;
		/// <summary>
		/// The base class never reads this; subclasses use it to scatter emission points.
		/// </summary>
		protected Vector2 positionVariation;
		/// <summary>
		/// Whether the particles move along with the emitter
		/// </summary>
		protected bool relative;
		/// <summary>
		/// How many emissions may be alive at once
		/// </summary>
		protected int particleCacheSize;

		/// <summary>
		/// Slots are never removed; AddParticles refills the dead ones.
		/// </summary>
		private List<Particle> particles = new List<Particle>();
		private Vector2 lastEmitterPosition;
		private bool allowNewParticles = true;

		public bool AllowNewParticles { get { return this.allowNewParticles; } set { this.allowNewParticles = value; } }

		public int ActiveParticles
		{
			get
			{
				int count = 0;
				foreach(Particle p in this.particles)
					if(p.Active) count++;
				return count;
			}
		}

		public ParticleSystem()
		{
			this.drawOrder = Glowbz.DrawOrder.Additive;
		}

		public override void Start()
		{
			this.texture = Engine.Load<Texture2D>(this.textureFilename);
			// Sized for particleCacheSize full bursts, and a cache size of 0 or less still gives
			// one burst, e.g. 0 and 5 give 5 slots.
			int size = Math.Max(1, this.particleCacheSize) * this.maxNumParticles;
			// The pool only grows, so a second Start never shrinks it.
			while(this.particles.Count < size)
				this.particles.Add(new Particle());
			foreach(Particle p in this.particles)
				p.TimeSinceStart = p.Lifetime;
			// Sets the baseline so the first Update sees no emitter movement.
			this.lastEmitterPosition = this.GetEmitterPosition();
		}

		public override void Update(float time)
		{
			Vector2 emitterPosition = this.GetEmitterPosition();
			// With relative set, live particles shift by however far the emitter moved since the
			// last frame, so they ride along with it.
			Vector2 shift = this.relative ? emitterPosition - this.lastEmitterPosition : Vector2.Zero;
			this.lastEmitterPosition = emitterPosition;

			foreach(Particle p in this.particles)
			{
				if(!p.Active) continue;
				// Velocity is updated before position, so this frame's acceleration already moves
				// the particle.
				p.Velocity += p.Acceleration * time;
				p.Position += p.Velocity * time + shift;
				p.Rotation += p.RotationSpeed * time;
				p.TimeSinceStart += time;
			}
		}

		public override void Draw(SpriteBatch sprite)
		{
			Vector2 origin = new Vector2(this.texture.Width / 2, this.texture.Height / 2);
			foreach(Particle p in this.particles)
			{
				if(!p.Active) continue;
				float life = p.TimeSinceStart / p.Lifetime;
				// life runs from 0 to 1, and 4l(1-l) is 0 at birth and death and 1 at half life,
				// e.g. 0.25 gives 0.75.
				float alpha = 4.0f * life * (1.0f - life);
				// Size grows from 75% of Scale at birth to the full Scale at death.
				sprite.Draw(this.texture, p.Position, null, Color.White * alpha, p.Rotation, origin, p.Scale * (0.75f + 0.25f * life), SpriteEffects.None, 0.0f);
			}
		}

		/// <summary>
		/// Emits a random number of particles at a point
		/// </summary>
		public void AddParticles(Vector2 where)
		{
			if(!this.allowNewParticles) return;

			int count = Core.Random.Next(this.minNumParticles, this.maxNumParticles);
			// Fills dead slots in list order; if fewer slots are dead than count, the burst is
			// simply smaller.
			foreach(Particle p in this.particles)
			{
				// A count of zero emits nothing.
				if(count == 0) break;
				if(p.Active) continue;
				this.InitializeParticle(p, where);
				count--;
			}
		}

		protected virtual void InitializeParticle(Particle p, Vector2 where)
		{
			float direction = MathHelper.ToRadians(this.angle + Core.RandomBetween(-this.angleRange / 2, this.angleRange / 2));
			Vector2 unit = Core.GetDirectionVector(direction);
			p.Position = where;
			p.Velocity = unit * Core.RandomBetween(this.minInitialSpeed, this.maxInitialSpeed);
			// Acceleration points the same way as the velocity, so particles speed up, or slow
			// down when it is negative, along a straight line.
			p.Acceleration = unit * Core.RandomBetween(this.minAcceleration, this.maxAcceleration);
			p.Lifetime = Core.RandomBetween(this.minLifetime, this.maxLifetime);
			p.TimeSinceStart = 0.0f;
			p.Scale = Core.RandomBetween(this.minScale, this.maxScale);
			p.Rotation = Core.RandomBetween(0.0f, MathHelper.TwoPi);
			p.RotationSpeed = Core.RandomBetween(this.minRotationSpeed, this.maxRotationSpeed);
		}

		private Vector2 GetEmitterPosition()
		{
			// The emitter's world position is the object's position plus all its parents' offsets,
			// the same sum that Sprite draws at.
			return this.gameObject.Position + this.gameObject.GetTotalParentOffset();
		}
	}
}
