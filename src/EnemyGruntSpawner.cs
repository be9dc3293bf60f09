/*
 * Spawns one configured enemy type on a repeating, randomly stretched timer while the director is
 * running. Each enemy appears at a random point in a spawn region, or along a fixed angle. Every
 * spawn is counted in the director's stats, and subclasses can set more values through an
 * overridable hook.
 */
using System;
using Microsoft.Xna.Framework;

namespace Glowbz
{
	public class EnemyGruntSpawner : Spawner
	{
		EnemyType enemyType;
		int health;
		float speed;
		float starburstChance;
		string engineParticle;
		uint score;

		#region Properties

		public EnemyType EnemyType
		{
			get { return enemyType; }
			set { enemyType = value; }
		}

		public int Health
		{
			get { return health; }
			set { health = value; }
		}

		public float Speed
		{
			get { return speed; }
			set { speed = value; }
		}

		public uint Score
		{
			get { return score; }
			set { score = value; }
		}

		public float StarburstChance
		{
			get { return starburstChance; }
			set { starburstChance = value; }
		}

		public string EngineParticle
		{
			get { return engineParticle; }
			set { engineParticle = value; }
		}

		#endregion

		public override void Update(float time)
		{
			// Spawning and the timer both pause whenever the director is in any state other than
			// Running.
			if (director.State != DirectorState.Running)
			{
				return;
			}

			// A repeatCount of 0 means the spawner never stops; otherwise it stops after
			// repeatCount spawns.
			if (repeatCount == 0 || repeatCounter < repeatCount)
			{
				spawnTimer.Update(time);
				if (spawnTimer.Finished)
				{
					// The next delay is the base interval plus a random fraction of the modifier.
					// SweepingDrone uses a fixed 0.5 instead of the modifier. For example, an
					// interval of 2, a modifier of 1 and a random draw of 0.4 give a delay of 2.4
					// seconds.
					spawnTimer.Time = SpawnInterval +
						((float)Core.Random.NextDouble() * ((enemyType == EnemyType.SweepingDrone) ?
							0.5f :
							SpawnIntervalRandomModifier));

					spawnTimer.Reset();
					repeatCounter++;

					Vector2 startPosition = Vector2.Zero;
					Vector2 startDirection = Vector2.UnitX;


					if (!staticSpawnPosition)
					{
						SpawnRegion spawnRegion = GetSpawnRegion();
						Rectangle region = regions[spawnRegion];
						startPosition = new Vector2(Core.Random.Next(region.Left, region.Right), Core.Random.Next(region.Top, region.Bottom));
						startDirection = CalculateStartDirection(spawnRegion);
					}
					else
					{
						// With a static spawn position, the start position stays at Vector2.Zero
						// and only the direction comes from Angle.
						startDirection = CalcDirectionVector(Angle);
					}

					GameObject enemy = Templates.CreateEnemy(enemyType, startPosition, startDirection,
						health, speed, score, 
						starburstChance, engineParticle);

					SetEnemySpecificValues(enemy);
					
					director.Stats.enemiesSpawned++;
				}
			}
		}

		/// <summary>
		/// This does nothing by default; subclasses override it to configure the enemy right after
		/// it is created.
		/// </summary>
		protected virtual void SetEnemySpecificValues(GameObject gameObject)
		{

		}
	}
}
