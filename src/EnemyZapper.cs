/*
 * A zapper enemy chases the player and, when charged and in range, holds a continuous beam that
 * drains the player's health and energy while its own energy runs down. Start finds the weapon
 * child and the player, stores the starting speed and prepares a looping zap sound. Each Update
 * recharges energy and decides whether to start or stop firing, using a wider range to stop than
 * to start. It then aims and stretches the beam, and slows down near the player or speeds back up
 * before StandardMove. OnDestroy stops the sound loop.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class EnemyZapper
        : EnemyGrunt
    {
        public float WeaponFireTimer
        {
            // Exposes the duration of weaponFireTimer rather than a separate stored value.
            get { return weaponFireTimer.Time; }
            set { weaponFireTimer.Time = value; }
        }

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

        public float WeaponRange
        {
            get { return weaponRange; }
            set { weaponRange = value; }
        }
        private float weaponRange;

        public float DrainRate
        {
            get { return drainRate; }
            set { drainRate = value; }
        }
        private float drainRate;

        public float WeaponEnergyCost
        {
            get { return weaponEnergyCost; }
            set { weaponEnergyCost = value; }
        }
        private float weaponEnergyCost;

        private bool firing;
        private float weaponAlpha;
        private Timer weaponFireTimer;
        private Timer soundTimer;
        private SoundEffect zapSound;
        private SoundEffectInstance zapSoundInstance;
        GameObject weapon;
        Sprite weaponSprite;

        GameObject player;

        public EnemyZapper()
            : base()
        {
            this.timer = new Timer(0.0f);
            weaponFireTimer = new Timer(0.25f);
            zapSound = Engine.Load<SoundEffect>("audio/gloeblotz_laser");
            // Sized to the length of the zap clip in seconds.
            soundTimer = new Timer((float)zapSound.Duration.TotalSeconds);
        }

        public override void Start()
        {
            base.Start();
            weapon = gameObject.GetChildGameObject(Template.EnemyZapperWeapon);
            weaponSprite = weapon.GetComponent<Sprite>();
            player = SceneManager.GetGameObject(Template.Player);
            // Captures the configured speed, which Update uses as the ceiling when speeding back
            // up.
            originalSpeed = speed;
            timer.Reset();
            weapon.Visible = false;
            firing = false;
            weaponAlpha = 0.0f;
            weaponFireTimer.Reset();

            zapSound = Engine.Load<SoundEffect>("audio/gloeblotz_laser");
            zapSoundInstance = zapSound.CreateInstance();
            // The zap plays as one looped instance that keeps going until the beam stops or the
            // zapper is destroyed.
            zapSoundInstance.IsLooped = true;
            soundTimer.Reset();
        }

        public override void Update(float time)
        {
            if (!CheckGameConstraints())
                return;

            energy += energyRegenerationRate * time;

            // Energy is capped at a fixed 100, whatever MaxEnergy is set to.
            if (energy > 100)
                energy = 100;

            float distanceSquared = Vector2.DistanceSquared(player.Position, gameObject.Position);
            Vector2 vectorToPlayer = player.Position - gameObject.Position;
            // Firing starts only when not already firing; with WeaponRange 300, it starts at 300
            // units or closer.
            if (!firing && energy >= maxEnergy && distanceSquared <= Math.Pow(weaponRange, 2))
            {
                firing = true;
                weapon.Visible = true;
                weaponAlpha = 1.0f;
                weaponSprite.Color = Color.White;
                AudioManager.Play(zapSoundInstance, Core.RandomBetween(-0.1f, 0.1f), 0.0f);
            }
            else if (firing)
            {
                // Stops at 1.2 times the range, so with range 300 the beam holds until 360 units
                // and does not flicker on and off at the edge.
                if (energy <= 0 || distanceSquared >= Math.Pow(weaponRange * 1.2f, 2))
                {
                    firing = false;
                    weapon.Visible = false;
                    AudioManager.Stop(zapSoundInstance);
                }
            }

            if (firing)
            {
                // Energy is spent per second after the firing checks, so it can dip below zero for
                // one update before the next update stops the beam.
                energy -= weaponEnergyCost * time;
                weaponSprite.Rotation = (float)Math.Atan2(vectorToPlayer.Y, vectorToPlayer.X);
                weaponSprite.Scale = new Vector2(vectorToPlayer.Length() / weaponSprite.Texture.Width, 1);

                // The player loses half the drain rate in health and the full rate in energy;
                // DrainRate 20 costs 10 health and 20 energy per second.
                playerController.Health -= (drainRate / 2) * time;
                playerController.Energy -= drainRate * time;
            }
            else
            {
                weaponAlpha -= 5.0f * time;
                weaponSprite.Color = Color.White * weaponAlpha;
            }

            // Rotate toward player
            direction = player.Position - gameObject.Position;
            direction.Normalize();
            sprite.Rotation = ((float)Math.Atan2(vectorToPlayer.Y, vectorToPlayer.X)) + MathHelper.PiOver2;

            // Don't get too close.  Staying closer for better accuracy.
            if (distanceSquared < Math.Pow(weaponRange * 0.8f, 2))
            {
                speed -= 10;
                if (speed < 0)
                    speed = 0;
            }
            else
            {
                speed += 100;
                if (speed > originalSpeed)
                    speed = originalSpeed;
            }

            StandardMove(time, 20.0f);
        }

        protected override void OnDestroy()
        {
            // Stops the looped zap, which would otherwise keep playing after the zapper is gone.
            AudioManager.Stop(zapSoundInstance);
        }
    }
}
