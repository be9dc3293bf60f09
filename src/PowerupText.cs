/*
 * Fades a powerup's sprite out over five seconds, then destroys it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class PowerupText : GameComponent
	{
		private PowerupType powerupType;
		public PowerupType PowerupType { get { return this.powerupType; } set { this.powerupType = value; } }

		private float timer;
		private float alpha;
		private float range;
		private float step;
		
		private Sprite sprite;
		private GameDirector director;
		
		public override void Start()
		{
			this.sprite = this.GetComponent<Sprite>();
			this.director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
			this.timer = 5.0f;
			this.alpha = 1.0f;
			this.range = this.timer;
			this.step = 1.0f;
		}

		public override void Update(float time)
		{
			this.timer -= time;
			if(this.timer <= 0.0f)
			{
				this.Destroy();
			}
			else
			{
				// step runs from 1 down to 0 and alpha is sin(step × 90°), so the fade starts
				// slowly and speeds up; 2.5 seconds left gives sin(45°) ≈ 0.71.
				this.step = this.timer / this.range;
				this.alpha = (float)Math.Sin(MathHelper.ToRadians(this.step * 90.0f));
				this.sprite.Color = Color.White * this.alpha;
			}
		}
	}
}
