/*
 * Fades the title sprite in from fully transparent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
	public class SplashScreenTitle : GameComponent
	{
		private float alpha;
		private Sprite sprite;

		public override void Start()
		{
			this.sprite = this.GetComponent<Sprite>();
			this.alpha = 0.0f;
			this.sprite.Color = Color.White * this.alpha;
		}

		public override void Update(float time)
		{
			// Alpha grows by 8/30 per unit of elapsed time with no upper limit, reaching 1 after
			// 3.75.
			this.alpha += time * (8.0f/30.0f);
			this.sprite.Color = Color.White * this.alpha;
		}
	}
}
