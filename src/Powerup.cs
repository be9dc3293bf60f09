/*
 * A pickup that drifts, fades in and expires on its timer; when the player comes close, it applies
 * its effect and removes itself. Start caches the sprite, player, player controller and director,
 * so it must run before Update. Each Update first destroys the pickup if it has left the
 * director's active area, then checks expiry, then either collects it or moves it by direction
 * times speed. Timed effects refresh the duration of an existing icon with the matching name, or
 * create a new icon with the effect's remaining time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
	public class Powerup : GameComponent
	{
		private PowerupType powerupType;
		public PowerupType PowerupType { get { return this.powerupType; } set { this.powerupType = value; } }

		private int level;
		private Timer timer;

		/// <summary>
		/// Reading gives the timer's current value; setting changes the timer length and restarts
		/// the countdown.
		/// </summary>
		public float TimeToLive
		{
			get
			{
				return this.timer.Current;
			}
			set
			{
				this.timer.Time = value;
				this.timer.Reset();
			}
		}

		private Vector2 direction;
		public Vector2 Direction { get { return this.direction; } set { this.direction = value; } }

		private float speed;
		public float Speed { get { return this.speed; } set { this.speed = value; } }

		private float alpha;

		private SoundEffect sound;
		public SoundEffect Sound { get { return this.sound; } set { this.sound = value; } }
		
		private Sprite sprite;

		private GameObject player;
		private PlayerController playerController;
		private GameDirector director;
				
		public Powerup()
		{
			// Default lifetime of 10, in the same units as the time passed to Update, until
			// TimeToLive is set.
			this.timer = new Timer(10.0f);
		}

		public override void Start()
		{
			this.sprite = this.GetComponent<Sprite>();
			this.player = SceneManager.GetGameObject(Template.Player);
			this.playerController = this.player.GetComponent<PlayerController>();
			this.director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
			// Alpha starts at zero so the sprite fades in from invisible after each Start.
			this.alpha = 0.0f;
			this.timer.Reset();
		}
		
		public override void Update(float time)
		{
			// CheckIfOnScreen has already destroyed a pickup outside the active area, so nothing
			// else runs for it.
			if(!this.CheckIfOnScreen()) return;

			this.timer.Update(time);
			if(this.timer.Finished)
			{
				this.Destroy();
				return;
			}

			float distanceSquared = Vector2.DistanceSquared(this.player.Position, this.gameObject.Position);

			// 1600 is 40 squared, so the pickup is collected when the player is within 40 units;
			// comparing squared distances avoids a square root.
			if(distanceSquared < 1600.0f)
			{
				// Icon and alert text default to on, and each case turns off what it does not use.
				PowerupIconController powerupIconController = null;
				string text = null;
				Color textColor = Color.White;
				bool createIcon = true;
				bool alertText = true;
				float iconDuration = 0.0f;

				switch(this.powerupType)
				{
					case PowerupType.Health:
						createIcon = false;
						// Restores half of max health; for example, a max of 1000 adds 500.
						this.playerController.Health += this.playerController.MaxHealth * 0.5f;
						text = "+Health";
						textColor = Color.Tomato;
						break;
					case PowerupType.Energy:
						createIcon = false;
						this.playerController.Energy += this.playerController.MaxEnergy * 0.5f;
						text = "+Energy";
						textColor = Color.Cyan;
						break;
					case PowerupType.Damage:
						this.playerController.DamageEffect.Active = true;
						// If an icon named "damage" already exists, only its duration is reset to
						// the effect's remaining time and no second icon is created.
						GameObject damageIcon = SceneManager.GetGameObject(Template.PowerupIcon, "damage");
						if(damageIcon != null)
						{
							powerupIconController = damageIcon.GetComponent<PowerupIconController>();
							powerupIconController.Duration = this.playerController.DamageEffect.TimeRemaining;
							createIcon = false;
						}
						else
						{
							this.name = "damage";
							iconDuration = this.playerController.DamageEffect.TimeRemaining;
						}
						text = "+Damage";
						textColor = Color.Yellow;
						break;
					case PowerupType.Speed:
						this.playerController.SpeedEffect.Active = true;
						GameObject speedIcon = SceneManager.GetGameObject(Template.PowerupIcon, "speed");
						if(speedIcon != null)
						{
							powerupIconController = speedIcon.GetComponent<PowerupIconController>();
							powerupIconController.Duration = this.playerController.SpeedEffect.TimeRemaining;
							createIcon = false;
						}
						else
						{
							this.name = "speed";
							iconDuration = this.playerController.SpeedEffect.TimeRemaining;
						}
						text = "+Speed";
						textColor = Color.Orange;
						// The speed particle system is created only when none exists in the scene,
						// so repeated pickups do not stack systems.
						if(SceneManager.GetGameObject(Template.PlayerSpeedParticleSystem) == null)
						{
							Templates.CreatePlayerSpeedParticleSystem();
						}
						break;
					case PowerupType.Attract:
						this.playerController.AttractEffect.Active = true;
						GameObject attractIcon = SceneManager.GetGameObject(Template.PowerupIcon, "attract");
						if(attractIcon != null)
						{
							powerupIconController = attractIcon.GetComponent<PowerupIconController>();
							powerupIconController.Duration = this.playerController.AttractEffect.TimeRemaining;
							createIcon = false;
						}
						else
						{
							this.name = "attract";
							iconDuration = this.playerController.AttractEffect.TimeRemaining;
						}
						text = "+Attract";
						textColor = Color.Lime;
						break;
					case PowerupType.Home:
						this.playerController.HomeEffect.Active = true;
						GameObject homeIcon = SceneManager.GetGameObject(Template.PowerupIcon, "home");
						if(homeIcon != null)
						{
							powerupIconController = homeIcon.GetComponent<PowerupIconController>();
							powerupIconController.Duration = this.playerController.HomeEffect.TimeRemaining;
							createIcon = false;
						}
						else
						{
							this.name = "home";
							iconDuration = this.playerController.HomeEffect.TimeRemaining;
						}
						text = "+Home";
						textColor = Color.White;
						break;
					case PowerupType.Bonus:
						this.playerController.BonusEffect.Active = true;
						// The multiplier is set before the text is built, so the text reads
						// "+Bonus x2".
						this.playerController.BonusEffect.BonusMultiplier = 2;
						GameObject bonusIcon = SceneManager.GetGameObject(Template.PowerupIcon, "bonus");
						if(bonusIcon != null)
						{
							powerupIconController = bonusIcon.GetComponent<PowerupIconController>();
							powerupIconController.Duration = this.playerController.BonusEffect.TimeRemaining;
							createIcon = false;
						}
						else
						{
							this.name = "bonus";
							iconDuration = this.playerController.BonusEffect.TimeRemaining;
						}
						text = "+Bonus x" + this.playerController.BonusEffect.BonusMultiplier.ToString();
						textColor = Color.DarkOrchid;
						break;
					case PowerupType.Score:
						createIcon = false;
						alertText = false;
						// The score bonus is added straight to the director and shown as floating
						// white text at the pickup, in place of the powerup alert text.
						int bonusAmount = 500;
						text = "+" + bonusAmount.ToString();
						this.director.Score += bonusAmount;
						Templates.CreateFloatingText(gameObject.Position, text, SceneManager.FontGame, textColor, HorizontalAlignment.Center, VerticalAlignment.Bottom, 10.0f, null);
						break;
					default:
						// Unlisted types still play the sound and destroy the pickup, but show
						// nothing.
						createIcon = false;
						alertText = false;
						break;
				}

				AudioManager.Play(this.sound);
				if(createIcon) Templates.CreatePowerupIcon(this.powerupType, iconDuration);
				if(alertText) Templates.CreatePowerupText(this.powerupType, gameObject.Position);
				// Execution continues after Destroy, so the fade step below still runs in this
				// same Update.
				this.Destroy();
			}
			else
			{
				this.gameObject.Position += this.direction * this.speed;
			}

			if(this.alpha < 1.0f)
			{
				// The fade step is fixed per update rather than scaled by time; at about 1/60 per
				// step, full opacity is reached on the 60th update.
				this.alpha += 0.0167777f;
				if(this.alpha >= 1.0f) this.alpha = 1.0f;
				// White multiplied by alpha scales every channel, so the sprite's tint is driven
				// entirely by the fade.
				this.sprite.Color = Color.White * this.alpha;
			}
		}

		protected bool CheckIfOnScreen()
		{
			// The position is truncated to integers for Rectangle.Contains.
			Point location = new Point((int)this.gameObject.Position.X, (int)this.gameObject.Position.Y);
			if(!this.director.GameObjectActiveArea.Contains(location))
			{
				this.Destroy();
				return false;
			}
			return true;
		}
	}
}
