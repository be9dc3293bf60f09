/*
 * A gamepad-driven shop that buys powerups with the director's credits. Update toggles the panel
 * with X, moves a wrapping selection with the D-pad or shoulder buttons, moves the selector over
 * the chosen icon, refreshes the cost label and its colour, and attempts a purchase on Y.
 * ActivatePowerup applies the selected powerup to the player and reports whether it took effect.
 * Credits are charged and the price raised only when it returns true. Start caches child and scene
 * objects and needs Powerups assigned beforehand.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class PowerupPurchaseController : GameComponent
	{	
		/// <summary>
		/// Width of one icon slot, used to lay out the selector across the row of powerups.
		/// </summary>
		private const int iconSize = 32;
		
		/// <summary>
		/// Order matches the icons from left to right and is indexed by selectedIndex.
		/// </summary>
		private PowerupType[] powerups;
		public PowerupType[] Powerups { get { return this.powerups; } set { this.powerups = value; } }

		private int selectedIndex;
		private int cost;
		private int costIncrease;

		private SoundEffect buySound;
		private SoundEffect denySound;
		private SoundEffect clickSound;
		private SoundEffect showHideSound;

		private Label costLabel;
		private GameObject selector;
		private GameDirector director;
		private PlayerController playerController;
				
		public PowerupPurchaseController()
		{
			this.buySound = Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/BonusThunder");
			this.denySound = Engine.Load<SoundEffect>("audio/Microsoft/error");
			this.clickSound = Engine.Load<SoundEffect>("audio/Microsoft/menu_item_change");
			this.showHideSound = Engine.Load<SoundEffect>("audio/Microsoft/menu_click");

		}
		
		public override void Start()
		{
			this.costLabel = this.gameObject.GetChildGameObject(Template.Text).GetComponent<Label>();
			this.selector = this.gameObject.GetChildGameObject("selector");
			this.director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
			this.playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
			// Centres the row; with 5 powerups the left edge is -(5 * 32) / 2 = -80.
			this.selector.Position = new Vector2(-(this.powerups.Length * PowerupPurchaseController.iconSize) / 2, 0);

			// The price starts at 100 and rises by 50 after each successful purchase: 100, 150,
			// 200 and so on.
			this.cost = 100;
			this.costIncrease = 50;
						
			this.selectedIndex = 0;
		}

		public override void Update(float time)
		{
			if(this.GetShowHideKey())
			{
				// Visibility only toggles the panel; selection and purchase input below are
				// handled whether or not it is shown.
				this.gameObject.Visible = !this.gameObject.Visible;
				if(this.gameObject.Visible)
				{
					this.gameObject.Show();
				}
				else
				{
					this.gameObject.Hide();
				}
				AudioManager.Play(showHideSound);
			}
			
			// The else-if means that if both directions are pressed in one frame, only left is
			// applied.
			if(this.GetLeftKey())
			{
				this.selectedIndex--;
				// The selection wraps at both ends, so stepping left from the first icon selects
				// the last one.
				if(this.selectedIndex < 0) this.selectedIndex = this.powerups.Length - 1;
				AudioManager.Play(clickSound);
			}
			else if(this.GetRightKey())
			{
				this.selectedIndex++;
				if(this.selectedIndex >= this.powerups.Length) this.selectedIndex = 0;
				AudioManager.Play(clickSound);
			}

			// Selector x is the left edge plus index times slot width; with 5 powerups and index 2
			// this is -80 + 64 = -16, and y is fixed at -8.
			this.selector.Position = new Vector2(-(this.powerups.Length * PowerupPurchaseController.iconSize) / 2 + (this.selectedIndex * PowerupPurchaseController.iconSize), -8);
			this.costLabel.Text = String.Format("Next Powerup: {0} Credits", this.cost);
			
			// Orange marks a price the player cannot afford yet, and lime green one they can.
			if(this.cost > this.director.Credits)
			{
				this.costLabel.Color = Color.Orange;
			}
			else
			{
				this.costLabel.Color = Color.LimeGreen;
			}

			// Short-circuit order means ActivatePowerup runs only when credits suffice and Y is
			// pressed, and credits are deducted only if it reports success.
			if(this.director.Credits >= this.cost && this.GetPurchaseKey() && this.ActivatePowerup())
			{
				this.director.Credits -= this.cost;
				this.cost += this.costIncrease;
			}
		}


		private bool ActivatePowerup()
		{
			GameObject iconObject = null;
			PowerupIconController iconController = null;
			bool createIcon = true;
			float iconDuration = 0.0f;
			
			PowerupType powerupType = this.powerups[this.selectedIndex];
			switch(powerupType)
			{
				case PowerupType.Health:
					// The purchase is refused at full health, returning false so no credits are
					// spent.
					if(this.playerController.Health >= this.playerController.MaxHealth - Single.Epsilon) return false;
					createIcon = false;
					// A bought heal is a flat 250, unlike the pickup's half of max health.
					this.playerController.Health += 250.0f;
					break;
				case PowerupType.Energy:
					if(this.playerController.Energy >= this.playerController.MaxEnergy - Single.Epsilon) return false;
					createIcon = false;
					this.playerController.Energy += 1000.0f;
					break;
				case PowerupType.Damage:
					// A timed effect that is already active cannot be bought again; returning
					// false skips the charge and the buy sound.
					if(this.playerController.DamageEffect.Active) return false;
					this.playerController.DamageEffect.Active = true;
					iconObject = SceneManager.GetGameObject(Template.PowerupIcon, "damage");
					// An existing icon only has its duration refreshed; otherwise a new icon is
					// made below with the effect's remaining time.
					if(iconObject != null)
					{
						iconController = iconObject.GetComponent<PowerupIconController>();
						iconController.Duration = this.playerController.DamageEffect.TimeRemaining;
						createIcon = false;
					}
					else
					{
						iconDuration = this.playerController.DamageEffect.TimeRemaining;
					}
					break;
				case PowerupType.Speed:
					if(this.playerController.SpeedEffect.Active) return false;
					this.playerController.SpeedEffect.Active = true;
					iconObject = SceneManager.GetGameObject(Template.PowerupIcon, "speed");
					if(iconObject != null)
					{
						iconController = iconObject.GetComponent<PowerupIconController>();
						iconController.Duration = this.playerController.SpeedEffect.TimeRemaining;
						createIcon = false;
					}
					else
					{
						iconDuration = this.playerController.SpeedEffect.TimeRemaining;
					}
					// The speed particle system is created only if none exists yet.
					if(SceneManager.GetGameObject(Template.PlayerSpeedParticleSystem) == null)
					{
						Templates.CreatePlayerSpeedParticleSystem();
					}
					break;
				case PowerupType.Attract:
					if(this.playerController.AttractEffect.Active) return false;
					this.playerController.AttractEffect.Active = true;
					iconObject = SceneManager.GetGameObject(Template.PowerupIcon, "attract");
					if(iconObject != null)
					{
						iconController = iconObject.GetComponent<PowerupIconController>();
						iconController.Duration = this.playerController.AttractEffect.TimeRemaining;
						createIcon = false;
					}
					else
					{
						iconDuration = this.playerController.AttractEffect.TimeRemaining;
					}
					break;
				case PowerupType.Home:
					if(this.playerController.HomeEffect.Active) return false;
					this.playerController.HomeEffect.Active = true;
					iconObject = SceneManager.GetGameObject(Template.PowerupIcon, "home");
					if(iconObject != null)
					{
						iconController = iconObject.GetComponent<PowerupIconController>();
						iconController.Duration = this.playerController.HomeEffect.TimeRemaining;
						createIcon = false;
					}
					else
					{
						iconDuration = this.playerController.HomeEffect.TimeRemaining;
					}
					break;
				case PowerupType.Bonus:
					if(this.playerController.BonusEffect.Active) return false;
					this.playerController.BonusEffect.Active = true;
					// Buying Bonus sets the multiplier to 2, as the pickup does.
					this.playerController.BonusEffect.BonusMultiplier = 2;
					iconObject = SceneManager.GetGameObject(Template.PowerupIcon, "bonus");
					if(iconObject != null)
					{
						iconController = iconObject.GetComponent<PowerupIconController>();
						iconController.Duration = this.playerController.BonusEffect.TimeRemaining;
						createIcon = false;
					}
					else
					{
						iconDuration = this.playerController.BonusEffect.TimeRemaining;
					}
					break;
			}

			// A new icon is created only for timed effects that had no icon to refresh.
			if(createIcon) Templates.CreatePowerupIcon(powerupType, iconDuration);
			AudioManager.Play(this.buySound);
			
			return true;
		}

		private bool GetShowHideKey()
		{
			// All shop input reads the main controller's gamepad only.
			return Input.IsGamePadButtonPressed(Buttons.X, Input.MainController);
		}

		private bool GetLeftKey()
		{
			return Input.IsGamePadButtonPressed(Buttons.DPadLeft, Input.MainController)
					|| Input.IsGamePadButtonPressed(Buttons.LeftShoulder, Input.MainController);
		}

		private bool GetRightKey()
		{
			return Input.IsGamePadButtonPressed(Buttons.DPadRight, Input.MainController)
					|| Input.IsGamePadButtonPressed(Buttons.RightShoulder, Input.MainController);
		}

		private bool GetPurchaseKey()
		{
			return Input.IsGamePadButtonPressed(Buttons.Y, Input.MainController);
		}
	}
}
