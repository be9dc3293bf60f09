/*
 * Holds gameplay counters and derives kill, collection and hit ratios from them on request.
 */
namespace Glowbz
{
    public class Stats
    {
        public int enemiesSpawned;
        public int enemiesKilled;
        public float enemyKillRatio;

        public int glowbzSpawned;
        public int glowbzKilled;
        public float glowbKillRatio;

        public int glowzSpawned;
        public int glowzCollected;
        public float glowCollectionRatio;

        public int shotsFired;
        public int shotsHit;
        public float hitRatio;

        /// <summary>
        /// Each ratio is updated only when its count is nonzero; otherwise it keeps its earlier
        /// value, which is zero by default. The float cast avoids integer division, so 3 hits from
        /// 4 shots give 0.75.
        /// </summary>
        public void CalculateRatios()
        {
            if (enemiesSpawned != 0)
                enemyKillRatio = (float)enemiesKilled / enemiesSpawned;

            if (glowbzSpawned != 0)
                glowbKillRatio = (float)glowbzKilled / glowbzSpawned;

            if (glowzSpawned != 0)
                glowCollectionRatio = (float)glowzCollected / glowzSpawned;

            if (shotsFired != 0)
                hitRatio = (float)shotsHit / shotsFired;
        }
    }
}
