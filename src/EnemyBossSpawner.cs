/*
 * Spawns boss enemies like the grunt spawner does, and also gives each one its energy and laser
 * settings.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
	public class EnemyBossSpawner : EnemyGruntSpawner
	{
		private float energy;
		private float maxEnergy;
		private float energyRegenerationRate;
		private float laserSpeed;
		private float laserDamage;

		#region Properties

		public float Energy
		{
			get { return energy; }
			set { energy = value; }
		}

		public float MaxEnergy
		{
			get { return maxEnergy; }
			set { maxEnergy = value; }
		}

		public float EnergyRegenerationRate
		{
			get { return energyRegenerationRate; }
			set { energyRegenerationRate = value; }
		}

		public float LaserSpeed
		{
			get { return laserSpeed; }
			set { laserSpeed = value; }
		}

		public float LaserDamage
		{
			get { return laserDamage; }
			set { laserDamage = value; }
		}
		#endregion

		/// <summary>
		/// The base Update calls this after every spawn, so each boss starts with this spawner's
		/// values rather than shared state. The spawned object's EnemyBoss component receives them.
		/// </summary>
		protected override void SetEnemySpecificValues(GameObject gameObject)
		{
			EnemyBoss enemyBoss = gameObject.GetComponent<EnemyBoss>();
			enemyBoss.Energy = energy;
			enemyBoss.MaxEnergy = maxEnergy;
			enemyBoss.EnergyRegenerationRate = energyRegenerationRate;
			enemyBoss.LaserSpeed = laserSpeed;
			enemyBoss.LaserDamage = laserDamage;
		}
	}
}
