/*
 * Drives an enemy that moves like its base grunt while firing bursts of blue lasers at the player.
 * Start finds the player, clears the shot count and loads the firing sound. Each Update advances
 * two timers. A shot fires only when both the burst pause and the per-shot gap have finished, and
 * the burst pause restarts once enough shots have gone out.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class EnemyAssassin : EnemyGrunt
    {
        private float laserSpeed, laserDamage;
        private float shotCounter;
        private Timer shotTimer, burstTimer;
        private GameObject player;

        public float LaserSpeed { get { return laserSpeed; } set { laserSpeed = value; } }
        public float LaserDamage { get { return laserDamage; } set { laserDamage = value; } }
        public float ShotCount { get { return shotCount; } set { shotCount = value; } }
        public float ShotTime { get { return shotTimer.Time; } set { shotTimer.Time = value; } }
        public float BurstTime { get { return burstTimer.Time; } set { burstTimer.Time = value; } }

        private float shotCount = 4f;

        public EnemyAssassin()
        {
            shotTimer = new Timer(.33f);
            burstTimer = new Timer(3f);
        }

        public override void Start()
        {
            base.Start();
            player = SceneManager.GetGameObject(Template.Player);
            shotTimer.Reset();
            shotCounter = 0f;
            fireSound = Engine.Load<SoundEffect>("audio/IndieSFX/Space Weapons/ArrowDeep");
        }

        public override void Update(float time)
        {
            if (!CheckGameConstraints()) return;

            shotTimer.Update(time);
            burstTimer.Update(time);

            // With shotCount 4, shots one to three only restart the shot gap. The fourth raises
            // the counter to 4, which restarts the 3-second pause and zeroes the counter, yet that
            // shot still fires, so each burst is four lasers.
            if (burstTimer.Finished && shotTimer.Finished)
            {
                shotTimer.Reset();
                shotCounter += 1;

                if (shotCounter >= shotCount)
                {
                    burstTimer.Reset();
                    shotCounter = 0f;
                }

                Vector2 playerDirection = (player.Position - gameObject.Position);

                Templates.CreateLaser(LaserType.Blue, gameObject, gameObject.Position, Vector2.Normalize(playerDirection), laserSpeed, laserDamage);
                AudioManager.Play(fireSound);
            }

            StandardMove(time, 20f);
        }
    }
}
