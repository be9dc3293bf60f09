/*
 * Holds five harvester tuning values as plain get/set properties and copies them onto each spawned
 * object's EnemyHarvester component through the SetEnemySpecificValues override. All other
 * spawning behaviour comes from the grunt spawner it extends.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class EnemyHarvesterSpawner : EnemyGruntSpawner
    {
		private float energy;
		public float Energy { get { return this.energy; } set { this.energy = value; } }

		private float maxEnergy;
		public float MaxEnergy { get { return this.maxEnergy; } set { this.maxEnergy = value; } }

		private float energyRegenerationRate;
		public float EnergyRegenerationRate { get { return this.energyRegenerationRate; } set { this.energyRegenerationRate = value; } }

		private float attractRange;
		public float AttractRange { get { return this.attractRange; } set { this.attractRange = value; } }

		private float weaponRange;
		public float WeaponRange { get { return this.weaponRange; } set { this.weaponRange = value; } }

		/// <summary>
		/// Assumes the spawned object carries an EnemyHarvester component. Energy is copied as
		/// given, so the spawner decides whether a new harvester starts below MaxEnergy.
		/// </summary>
		protected override void SetEnemySpecificValues(GameObject gameObject)
		{
			EnemyHarvester harvester = gameObject.GetComponent<EnemyHarvester>();
			harvester.Energy = this.energy;
			harvester.MaxEnergy = this.maxEnergy;
			harvester.EnergyRegenerationRate = this.energyRegenerationRate;
			harvester.AttractRange = this.attractRange;
			harvester.WeaponRange = this.weaponRange;
		}
    }
}
