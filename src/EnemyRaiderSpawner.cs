#region Using Directives
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the raider enemy spawner.
    /// </summary>
    public class EnemyRaiderSpawner : EnemyGruntSpawner {
        #region Fields
        int raiderStealRate;
        int raiderStealCapacity;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the number of glowz stolen per second.
        /// </summary>
        public int RaiderStealRate {
            get { return raiderStealRate; }
            set { raiderStealRate = value; }
        }

        /// <summary>
        /// Gets and sets the number of glowz the raider can carry.
        /// </summary>
        public int RaiderStealCapacity {
            get { return raiderStealCapacity; }
            set { raiderStealCapacity = value; }
        }
        #endregion

        protected override void SetEnemySpecificValues(GameObject gameObject) {
            EnemyRaider raider = gameObject.GetComponent<EnemyRaider>();
            raider.RaiderStealRate = raiderStealRate;
            raider.RaiderStealCapacity = raiderStealCapacity;
        }

    }
}
