#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles a captain enemy.
    /// </summary>
    public class EnemyCaptain : EnemyGrunt {
        #region Fields

        float energy;
        float maxEnergy;
        float energyRegenerationRate;
        float laserSpeed;
        float laserDamage;

        GameObject player;

        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the energy remaining.
        /// </summary>
        public float Energy {
            get { return energy; }
            set { energy = value; }
        }

        /// <summary>
        /// Gets and sets the maximum energy.
        /// </summary>
        public float MaxEnergy {
            get { return maxEnergy; }
            set { maxEnergy = value; }
        }

        /// <summary>
        /// Gets and sets the energy regeneration rate per second.
        /// </summary>
        public float EnergyRegenerationRate {
            get { return energyRegenerationRate; }
            set { energyRegenerationRate = value; }
        }

        /// <summary>
        /// Gets and sets the laser speed.
        /// </summary>
        public float LaserSpeed {
            get { return laserSpeed; }
            set { laserSpeed = value; }
        }

        /// <summary>
        /// Gets and sets the laser's damage value.
        /// </summary>
        public float LaserDamage {
            get { return laserDamage; }
            set { laserDamage = value; }
        }
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            base.Start();

            player = SceneManager.GetGameObject(Template.Player);

            fireSound = Engine.Load<SoundEffect>(@"audio/IndieSFX/Space Weapons/ArrowDeep");
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            if (!CheckGameConstraints())
                return;

            StandardMove(time, 28.0f);
        }

    }
}
