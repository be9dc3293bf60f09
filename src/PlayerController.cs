/*
 * Drives the player's ship from the main gamepad while the game director reports Running. The left
 * stick moves the ship within the screen, the right stick fires lasers that cost energy, and
 * energy then regenerates. The left trigger, checked first, or else the right trigger turns the
 * newest chained glow into health or energy. Start looks up the sibling Sprite and Trail and the
 * director, fills health and energy and creates fresh powerup effects, so it must run before
 * Update. Each Update advances the effects, keeps or removes the speed particles, and handles
 * death before any input is read.
 */
#region Using Directives
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the player's ship: flying, firing, health, energy and the powerup effects.
    /// </summary>
    public class PlayerController : GameComponent {
        #region Fields
        /// <summary>
        /// Distance per second at full stick deflection, used while the speed effect is off.
        /// </summary>
        public const float DefaultSpeed = 300.0f;
        public const float LaserEnergyCost = 10.0f;
        public const float LaserSpeed = 800.0f;
        public const float LaserDamage = 10.0f;
        /// <summary>
        /// Energy per second, added on each running frame while alive, after any shot.
        /// </summary>
        public const float EnergyRegenerationRate = 50.0f;

        float health;
        float maxHealth = 1000.0f;
        float energy;
        float maxEnergy = 1000.0f;
        float currentSpeed;
        float pickupRadius = 50.0f;
        /// <summary>
        /// Limits the explosion to one frame: once this is set, later updates with zero health only
        /// return.
        /// </summary>
        bool dead;

        Timer fireTimer;
        SpeedEffect speedEffect;
        DamageEffect damageEffect;
        AttractEffect attractEffect;
        HomeEffect homeEffect;
        BonusEffect bonusEffect;

        Sprite sprite;
        Trail trail;
        GameDirector director;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the health, kept within 0 and MaxHealth.
        /// </summary>
        public float Health {
            get { return health; }
            set { health = MathHelper.Clamp(value, 0.0f, maxHealth); }
        }

        public float MaxHealth {
            get { return maxHealth; }
        }

        /// <summary>
        /// Gets and sets the energy, kept within 0 and MaxEnergy.
        /// </summary>
        public float Energy {
            get { return energy; }
            set { energy = MathHelper.Clamp(value, 0.0f, maxEnergy); }
        }

        public float MaxEnergy {
            get { return maxEnergy; }
        }

        /// <summary>
        /// Gets the distance flown this frame.
        /// </summary>
        public float CurrentSpeed {
            get { return currentSpeed; }
        }

        public float PickupRadius {
            get { return pickupRadius; }
        }

        public SpeedEffect SpeedEffect { get { return speedEffect; } }
        public DamageEffect DamageEffect { get { return damageEffect; } }
        public AttractEffect AttractEffect { get { return attractEffect; } }
        public HomeEffect HomeEffect { get { return homeEffect; } }
        public BonusEffect BonusEffect { get { return bonusEffect; } }
        #endregion

        //--------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the PlayerController class.
        /// </summary>
        public PlayerController() {
            // Created once here; Start does not reset it.
            fireTimer = new Timer(0.1f);
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Activates the GameComponent and sets default values.
        /// </summary>
        public override void Start() {
            // Sprite and Trail must sit on this same game object, as CreatePlayer builds it.
            sprite = GetComponent<Sprite>();
            trail = GetComponent<Trail>();
            // A GameDirector object must already exist in the scene.
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            health = maxHealth;
            energy = maxEnergy;
            dead = false;

            // Each Start replaces the effects, so a restart drops any powerup still running.
            speedEffect = new SpeedEffect(10.0f);
            damageEffect = new DamageEffect(10.0f);
            attractEffect = new AttractEffect(10.0f);
            homeEffect = new HomeEffect(5.0f);
            bonusEffect = new BonusEffect(15.0f);
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Updates the GameComponent.
        /// </summary>
        /// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            // Cleared first, so CurrentSpeed reads 0 whenever the director is not Running, the
            // ship is dead or the stick is idle.
            currentSpeed = 0.0f;

            if (director.State != DirectorState.Running)
                return;

            speedEffect.Update(time);
            damageEffect.Update(time);
            attractEffect.Update(time);
            homeEffect.Update(time);
            bonusEffect.Update(time);

            GameObject speedParticles = SceneManager.GetGameObject(Template.PlayerSpeedParticleSystem);
            // While the speed effect lasts, its particle system follows the ship, and when the
            // effect ends the system is destroyed; a missing system is ignored.
            if (speedParticles != null) {
                if (speedEffect.Active)
                    speedParticles.Position = gameObject.Position;
                else
                    speedParticles.Destroy();
            }

            // Health is checked after the effects update but before input, so a dead ship neither
            // moves nor fires.
            if (health <= 0) {
                if (!dead) {
                    dead = true;
                    Templates.CreateExplosion(gameObject.Position, ExplosionParticleColor.Blue);
                    gameObject.Hide();
                }
                return;
            }

            GamePadState pad = Input.GetState(Input.MainController);

            // Fly with the left stick
            Vector2 move = pad.ThumbSticks.Left * new Vector2(1, -1);
            // The stick's Y is flipped because it points up while screen Y grows downward; an idle
            // stick leaves position and rotation unchanged.
            if (move != Vector2.Zero) {
                Vector2 position = gameObject.Position + move * (speedEffect.Active ? speedEffect.Speed : DefaultSpeed) * time;
                position = Vector2.Clamp(position, Vector2.Zero, Engine.Screen);
                // Measured after clamping, so pushing into an edge yields the true, smaller
                // distance, down to 0.
                currentSpeed = Vector2.Distance(position, gameObject.Position);
                gameObject.Position = position;
                // Adds a quarter turn, so a stick pushed straight up, move (0, -1), gives
                // atan2(-1, 0) + π/2 = 0.
                sprite.Rotation = (float)Math.Atan2(move.Y, move.X) + MathHelper.PiOver2;
            }

            // Fire with the right stick
            fireTimer.Update(time);
            Vector2 aim = pad.ThumbSticks.Right * new Vector2(1, -1);
            // Needs the right stick past half deflection (0.25 is 0.5 squared), a finished fire
            // timer and at least one shot's worth of energy.
            if (aim.LengthSquared() > 0.25f && fireTimer.Finished && energy >= LaserEnergyCost) {
                fireTimer.Reset();
                // Goes through the clamping property, so energy cannot drop below zero.
                Energy -= LaserEnergyCost;
                Templates.CreateLaser(LaserType.Orange, gameObject, gameObject.Position, Vector2.Normalize(aim), LaserSpeed, LaserDamage);
                director.Stats.shotsFired++;
            }
            // If the timer finishes every 0.1 s, steady fire spends 100 energy per second against
            // 50 regenerated, so a full 1000 lasts about 20 seconds.
            Energy += EnergyRegenerationRate * time;

            // Turn the newest glow of the chain into health or energy
            if (Input.IsGamePadButtonPressed(Buttons.LeftTrigger, Input.MainController))
                UseGlow(GlowState.PlayerUsedHealth);
            else if (Input.IsGamePadButtonPressed(Buttons.RightTrigger, Input.MainController))
                UseGlow(GlowState.PlayerUsedEnergy);
        }

        /// <summary>
        /// Sends the newest glow of the chain to the player.
        /// </summary>
        /// <param name="glowState">GlowState.PlayerUsedHealth or GlowState.PlayerUsedEnergy.</param>
        private void UseGlow(GlowState glowState) {
            // Walks the chain backward from its last entry and hands over only the first glow
            // still in Chain state, aiming it at the player; if no glow is in that state, nothing
            // happens.
            for (int i = trail.Chain.Count - 1; i >= 0; i--) {
                if (trail.Chain[i].GlowState == GlowState.Chain) {
                    trail.Chain[i].GlowState = glowState;
                    trail.Chain[i].Target = gameObject;
                    return;
                }
            }
        }
    }
}
