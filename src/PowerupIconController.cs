/*
 * Places a powerup icon in a row centred just below the score text and destroys it when its
 * duration runs out. Each powerup type takes its own slot 32 units apart, from Attract two slots
 * left of centre to Home two slots right, so icons of different types do not overlap.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
	public class PowerupIconController : GameComponent
	{
		private PowerupType powerupType;
		public PowerupType PowerupType { get { return this.powerupType; } set { this.powerupType = value; } }

		private Timer timer;
		/// <summary>
		/// Setting Duration also resets the timer, so reassigning it restarts the countdown.
		/// </summary>
		public float Duration { get { return this.timer.Time; } set { this.timer.Time = value; this.timer.Reset(); } }
		
		private Sprite sprite;
		private GameObject score;

		public PowerupIconController()
		{
			// The duration is zero until Duration is set.
			this.timer = new Timer(0.0f);
		}

		public override void Start()
		{
			this.sprite = this.GetComponent<Sprite>();
			this.score = SceneManager.GetGameObject(Template.ScoreText);
			this.timer.Reset();

			// The row sits 24 units below the score text.
			Vector2 position = new Vector2(Engine.ScreenCenter.X, this.score.Position.Y + 24.0f);
			switch(this.powerupType)
			{
				case PowerupType.Attract:
					position.X -= (32.0f * 2);
					break;
				case PowerupType.Speed:
					position.X -= 32.0f;
					break;
				case PowerupType.Damage:
					position.X -= (32.0f - 32.0f);
					break;
				case PowerupType.Bonus:
					position.X += 32.0f;
					break;
				case PowerupType.Home:
					position.X += (32.0f * 2);
					break;
			}
			this.gameObject.Position = position;
		}

		public override void Update(float time)
		{
			this.timer.Update(time);
			if(this.timer.Finished) this.Destroy();
		}
	}
}
