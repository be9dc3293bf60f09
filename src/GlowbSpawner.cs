/*
 * While the director is running, each finish of the spawn timer re-arms it with a random interval
 * and creates one glowb. The glowb gets a random colour, a random point in a chosen region and a
 * heading from that region, and it is counted in the director's stats.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class GlowbSpawner
        : Spawner
    {
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        private float speed;

        public float Health
        {
            get { return health; }
            set { health = value; }
        }
        private float health;

        public override void Update(float time)
        {
            if (director.State != DirectorState.Running)
                return;

            // A repeatCount of 0 means no limit; otherwise spawning stops after that many glowbz.
            if (repeatCount == 0 || repeatCounter < repeatCount)
            {
                spawnTimer.Update(time);
                if (spawnTimer.Finished)
                {
                    // With interval 4 and modifier 2, the next glowb comes after 4 s to just under
                    // 6 s.
                    spawnTimer.Time = spawnInterval + (float)Core.Random.NextDouble() * spawnIntervalRandomModifier;
                    spawnTimer.Reset();
                    repeatCounter++;

                    SpawnRegion spawnRegion = GetSpawnRegion();
                    Rectangle rect = regions[spawnRegion];
                    // Random.Next excludes its upper bound, so a point never lands exactly on the
                    // region's right or bottom edge.
                    Vector2 position = new Vector2(Core.Random.Next(rect.Left, rect.Right), Core.Random.Next(rect.Top, rect.Bottom));

                    Templates.CreateGlowb((GlowType)Core.Random.Next(5), position, CalculateStartDirection(spawnRegion), speed, health);
                    director.Stats.glowbzSpawned++;
                }
            }
        }
    }
}
