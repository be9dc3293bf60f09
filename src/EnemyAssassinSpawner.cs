/*
 * Spawner for assassin enemies that holds five laser-burst settings and copies them onto the
 * EnemyAssassin component of a game object passed to SetEnemySpecificValues, a hook inherited from
 * EnemyGruntSpawner.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class EnemyAssassinSpawner : EnemyGruntSpawner
    {
        private int shotCount;
        private float shotTime;
        private float burstTime;
        private float laserSpeed;
        private float laserDamage;

        public int ShotCount { get { return shotCount; } set { shotCount = value; } }
        public float ShotTime { get { return shotTime; } set { shotTime = value; } }
        public float BurstTime { get { return burstTime; } set { burstTime = value; } }
        public float LaserSpeed { get { return laserSpeed; } set { laserSpeed = value; } }
        public float LaserDamage { get { return laserDamage; } set { laserDamage = value; } }

        /// <summary>
        /// Requires the game object to carry an EnemyAssassin component, since the result is used
        /// directly; values are copied as set, with no range checks.
        /// </summary>
        protected override void SetEnemySpecificValues(GameObject gameObject)
        {
            EnemyAssassin enemy = gameObject.GetComponent<EnemyAssassin>();
            enemy.ShotCount = shotCount;
            enemy.ShotTime = shotTime;
            enemy.BurstTime = burstTime;
            enemy.LaserSpeed = laserSpeed;
            enemy.LaserDamage = laserDamage;
        }
    }
}
