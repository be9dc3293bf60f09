/*
 * Shows the player's energy, divided by ten, in a label placed right of screen centre at the top
 * of the title-safe area.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class PlayerEnergyText : GameComponent
	{
		private Label text;
		private PlayerController playerController;
		private PlayerEnergyBar bar;
		private float textBarGap;

		public override void Start()
		{
			this.text = this.GetComponent<Label>();
			this.playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
			this.textBarGap = 25.0f;
			this.gameObject.Position = new Vector2(Engine.ScreenCenter.X + 100,
				Engine.TitleSafeArea.Top);
		}

		public override void Update(float time)
		{
			// N0 gives digit grouping and no decimals, and the invariant culture fixes the
			// separator; energy 12340 shows as 1,234.
			this.text.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:N0}", this.playerController.Energy / 10.0f);
		}
	}
}
