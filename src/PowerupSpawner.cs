/*
 * Spawns powerups of one configured type at randomized intervals once the director is running and
 * its timer is past 10, then sets each new powerup's lifetime. Spawn position and direction come
 * either from a random spawn region or from the fixed Angle.
 */
using System;
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class PowerupSpawner
        : Spawner
    {
        public float TimeToLive
        {
            get { return timeToLive; }
            set { timeToLive = value; }
        }
        private float timeToLive = 10;

        public PowerupType PowerupType
        {
            get { return powerupType; }
            set { powerupType = value; }
        }
        private PowerupType powerupType;

        public override void Start()
        {
            base.Start();
        }

        public override void Update(float time)
        {
            // Don't spawn at level start.
            if (director.State != DirectorState.Running || director.Timer <= 10)
                return;

            // A repeatCount of 0 means there is no limit on the number of spawns.
            if (repeatCount == 0 || repeatCounter < repeatCount)
            {
                spawnTimer.Update(time);
                if (spawnTimer.Finished)
                {
                    // Schedules the next spawn; for example, interval 5 plus 0.5 times a modifier
                    // of 4 gives 7.
                    spawnTimer.Time = spawnInterval + (float)Core.Random.NextDouble() * spawnIntervalRandomModifier;
                    spawnTimer.Reset();
                    repeatCounter++;

                    Vector2 position = Vector2.Zero;
                    Vector2 direction = Vector2.Zero;

                    if (!staticSpawnPosition)
                    {
                        SpawnRegion spawnRegion = GetSpawnRegion();
                        Rectangle rect = regions[spawnRegion];
                        // Random.Next excludes its upper bound, so positions fall from Left to
                        // Right minus one and from Top to Bottom minus one.
                        position = new Vector2(Core.Random.Next(rect.Left, rect.Right), Core.Random.Next(rect.Top, rect.Bottom));
                        direction = CalculateStartDirection(spawnRegion);
                    }
                    else
                    {
                        // With a static spawn position, the spawn point stays Vector2.Zero and
                        // only the direction comes from Angle.
                        direction = CalcDirectionVector(Angle);
                    }

                    Templates.CreatePowerup(powerupType, position, direction, 1f, Core.GetPowerupSoundEffect(powerupType)).GetComponent<Powerup>().TimeToLive = timeToLive;
                }
            }
        }
    }
}
