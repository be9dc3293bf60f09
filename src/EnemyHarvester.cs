/*
 * A harvester enemy charges energy over time and, once full, destroys the first glowb within
 * weapon range with a laser. Start finds the child weapon object and hides it. Update then charges
 * energy, searches for a target, shows and fades the beam, and moves through the inherited
 * StandardMove. The beam stays fully visible while laserTimer runs, then fades out and is hidden
 * once its alpha reaches zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class EnemyHarvester
        : EnemyGrunt
    {
        public float Energy
        {
            get { return energy; }
            set { energy = value; }
        }
        private float energy;

        public float MaxEnergy
        {
            get { return maxEnergy; }
            set { maxEnergy = value; }
        }
        private float maxEnergy;

        public float EnergyRegenerationRate
        {
            get { return energyRegenerationRate; }
            set { energyRegenerationRate = value; }
        }
        private float energyRegenerationRate;

        public float AttractRange
        {
            get { return attractRange; }
            set { attractRange = value; }
        }
        private float attractRange;

        public float WeaponRange
        {
            get { return weaponRange; }
            set { weaponRange = value; }
        }
        private float weaponRange;

        private bool firing;
        private float weaponAlpha;
        private Timer laserTimer;
        private SoundEffect zapSound;
        GameObject weapon;
        Sprite weaponSprite;

        public EnemyHarvester()
            : base()
        {
            // Sets how long the beam stays at full alpha after a shot before it starts fading.
            laserTimer = new Timer(0.25f);
        }

        public override void Start()
        {
            base.Start();
            weapon = gameObject.GetChildGameObject(Template.EnemyHarvesterWeapon);
            weaponSprite = weapon.GetComponent<Sprite>();
            weapon.Visible = false;
            firing = false;
            weaponAlpha = 0.0f;
            laserTimer.Reset();
            zapSound = Engine.Load<SoundEffect>("audio/SoundSnap/laser_zap");
        }

        public override void Update(float time)
        {
            if (!CheckGameConstraints())
                return;

            // Energy has no cap here, so while no glowb is in range it keeps growing past
            // MaxEnergy, and the next glowb that comes into range is shot at once.
            energy += energyRegenerationRate * time;

            if (energy >= maxEnergy)
            {
                Vector2 vectorToGlowb;
                foreach (GameObject glowb in glowbList.Glowbz)
                {
                    // Compares squared distances to avoid a square root; with WeaponRange 100, a
                    // glowb up to 100 units away (squared, 10000) qualifies.
                    if (Vector2.DistanceSquared(gameObject.Position, glowb.Position) <= weaponRange * weaponRange)
                    {
                        energy = 0.0f;
                        vectorToGlowb = glowb.Position - gameObject.Position;
                        weaponSprite.Rotation = (float)Math.Atan2(vectorToGlowb.Y, vectorToGlowb.X);
                        weapon.Visible = true;
                        weaponAlpha = 1.0f;
                        // Stretches the beam texture along its rotated x axis to reach the target;
                        // a glowb 150 units away with a 50 pixel wide texture gives an x scale of
                        // 3.
                        weaponSprite.Scale = new Vector2(vectorToGlowb.Length() / weaponSprite.Texture.Width, 1);
                        firing = true;
                        laserTimer.Reset();
                        AudioManager.Play(zapSound);
                        glowb.GetComponent<Glowb>().Health = 0.0f;
                        // Only one glowb is hit per full charge, because energy was just reset and
                        // the loop ends here.
                        break;
                    }
                }
            }

            if (firing)
            {
                laserTimer.Update(time);

                if (laserTimer.Finished)
                {
                    // Fades at 5 per second, so after the 0.25 second hold the beam disappears in
                    // about 0.2 seconds.
                    weaponAlpha -= 5.0f * time;
                    weaponSprite.Color = Color.White * weaponAlpha;
                }

                if (weaponAlpha <= 0.0f)
                {
                    firing = false;
                    weapon.Visible = false;
                }
            }

            StandardMove(time, 20.0f);
        }
    }
}
