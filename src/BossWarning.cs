/*
 * Shows a timed on-screen warning about an incoming enemy battleship: the text fades in, stays,
 * fades out, and then the component destroys itself. A float countdown and an integer phase drive
 * this, and each time the countdown drops below zero the phase advances.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
	public class BossWarning : GameComponent
	{
		#region Fields

		private float timer;
		private int state;
		private int warning;

		private Label labelTitle;
		private Label labelText;

		#endregion

		#region Properties

		public int Warning
		{
			get { return warning; }
			set { warning = value; }
		}
		#endregion

		public override void Start()
		{
			labelText = gameObject.GetChildGameObject("text").GetComponent<Label>();

			state = 0;
			timer = 1;

			// Warning 0 and 1 pick the message; any other value leaves the label text unchanged.
			switch (warning)
			{
				case 0:
					labelText.Text = "Enemy Battleship dispatched!";
					break;
				case 1:
					labelText.Text = "Enemy Battleship arriving in 10 seconds!";
					break;
			}
		}

		public override void Update(float time)
		{
			timer -= time;
			if (timer < 0)
			{
				// This switch acts on the phase being left, and the increment below then moves to
				// the next phase; leaving phase 3 destroys the component.
				switch (state)
				{
					case 1:
						timer = 5; // stay on screen for 5 seconds
						break;
					case 2:
						timer = 1; // fade out
						break;
					case 3:
						Destroy();
						break;
				}

				state++;
			}

			switch (state)
			{
				// Phase 0 uses 1 - timer as alpha, so with timer at 0.25 the text is drawn at 75%
				// opacity.
				case 0:
					// fade in
					labelText.Color = (warning == 0 ? Color.Yellow : Color.Red) * (1 - timer);
					labelText.ShadowColor = Color.Black * (1 - timer);
					break;
				case 2:
					// fade out
					labelText.Color = (warning == 0 ? Color.Yellow : Color.Red) * (timer);
					labelText.ShadowColor = Color.Black * (timer);
					break;
			}
		}
	}
}
