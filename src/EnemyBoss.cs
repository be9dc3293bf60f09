/*
 * Boss enemy that charges energy over time and, whenever the charge is full, fires one blue laser
 * with a sound toward the player's current position. It also loses one speed unit per update until
 * it stops, and moves with a 60-unit trail offset.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class EnemyBoss : EnemyGrunt
    {
        private float energy, maxEnergy, energyRegenerationRate;
        private float laserSpeed, laserDamage;
        private GameObject player;

        public float Energy { get { return energy; } set { energy = value; } }
        public float MaxEnergy { get { return maxEnergy; } set { maxEnergy = value; } }
        public float EnergyRegenerationRate { get { return energyRegenerationRate; } set { energyRegenerationRate = value; } }
        public float LaserSpeed { get { return laserSpeed; } set { laserSpeed = value; } }
        public float LaserDamage { get { return laserDamage; } set { laserDamage = value; } }

        public override void Start()
        {
            base.Start();
            player = SceneManager.GetGameObject(Template.Player);
            fireSound = Engine.Load<SoundEffect>("audio/IndieSFX/Space Weapons/starburst");
        }

        public override void Update(float time)
        {
            if (!CheckGameConstraints()) return;

            energy += (energyRegenerationRate * time);

            if(energy >= maxEnergy)
            {
                // Resetting to zero drops any surplus, so with maxEnergy 100 and a rate of 50 a
                // shot fires after every 2.0 of accumulated time.
                energy = 0f;

                Vector2 playerDirection = (player.Position - gameObject.Position);

                Templates.CreateLaser(LaserType.Blue, gameObject, gameObject.Position, Vector2.Normalize(playerDirection), laserSpeed, laserDamage);
                AudioManager.Play(fireSound);
            }

            // This decrement ignores elapsed time, so the slowdown follows the number of updates.
            speed--;
            if (speed < 0) speed = 0;

            StandardMove(time, 60f);
        }
    }
}
