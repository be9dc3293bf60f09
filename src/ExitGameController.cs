/*
 * Quits the whole game as soon as the main controller's Back button is pressed.
 */
using Microsoft.Xna.Framework.Input;

namespace Glowbz
{
	public class ExitGameController : GameComponent
	{
		public override void Update(float time)
		{
			if (IsContinuePressed())
			{
				Engine.ExitGame();
			}
		}

		public bool IsContinuePressed()
		{
			return Input.IsGamePadButtonPressed(Buttons.Back, Input.MainController);
		}
	}
}
