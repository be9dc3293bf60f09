/*
 * Spawns glow objects on a timer. While the spawner is active and under its repeat limit, Update
 * advances the inherited spawn timer. Each time the timer finishes, Update rearms it with a
 * randomized interval and spawns one glow of the configured type. SpawnSingle chooses a position
 * and direction from the inherited region settings, the fixed angle or a random angle, then passes
 * them with this spawner's speed to Templates.CreateGlow.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class GlowSpawner : Spawner
	{
		private bool active;
		public bool Active { get { return this.active; } set { this.active = value; } }

		private GlowType glowType;
		public GlowType GlowType { get { return this.glowType; } set { this.glowType = value; } }

		private float speed;
		public float Speed { get { return this.speed; } set { this.speed = value; } }

		public override void Update(float time)
		{
			// A repeatCount of 0 means no limit; otherwise spawning stops once repeatCounter
			// reaches repeatCount.
			if(this.active && (this.repeatCount == 0 || this.repeatCounter < this.repeatCount))
			{
				this.spawnTimer.Update(time);

				if(this.spawnTimer.Finished)
				{
					// The next interval is the base plus a random fraction of the modifier, since
					// NextDouble is in [0, 1); for example, base 2 and modifier 1 give a value in
					// [2, 3).
					this.spawnTimer.Time = this.spawnInterval + ((float)Core.Random.NextDouble() * this.spawnIntervalRandomModifier);
					this.spawnTimer.Reset();
					this.repeatCounter++;
					this.SpawnSingle(this.glowType, true);
				}
			}
		}

		public GameObject SpawnSingle(GlowType glowType, bool spawnInRegion)
		{
			Vector2 position = Vector2.Zero;
			Vector2 direction = Vector2.UnitX;
			if(spawnInRegion)
			{
				if(!this.staticSpawnPosition)
				{
					Spawner.SpawnRegion spawnRegion = this.GetSpawnRegion();
					Rectangle region = Spawner.regions[spawnRegion];
					// Random.Next excludes its upper bound, so the region's Right and Bottom edges
					// are never chosen.
					position = new Vector2(Core.Random.Next(region.Left, region.Right), Core.Random.Next(region.Top, region.Bottom));
					direction = this.CalculateStartDirection(spawnRegion);
				}
				else
				{
					// With a static spawn position, the position stays at Vector2.Zero and only
					// the direction comes from Angle.
					direction = this.CalcDirectionVector(this.Angle);
				}
			}
			else
			{
				// Outside a region the position also stays at zero, and the angle is a random
				// value between 0 and 360.
				direction = this.CalcDirectionVector(Core.RandomBetween(0.0f, 360.0f));
			}

			return Templates.CreateGlow(glowType, position, direction, this.speed);
		}
	}
}
