/*
 * Keeps this frame's and the last frame's state for four pads, so that a press can be told apart
 * from a hold. Update must run once per frame before anything reads the buttons; Engine.Update
 * calls it first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Glowbz
{
	/// <summary>
	/// The last and current state of the four game pads; player one's keyboard stands in for pad one
	/// </summary>
	public static class Input
	{
		/// <summary>
		/// Shifted by Update each frame; IsGamePadButtonPressed compares the two arrays.
		/// </summary>
		private static GamePadState[] lastStates = new GamePadState[4], currentStates = new GamePadState[4];
		private static int mainController;
		private static bool gamepadDeadZoneCircular = true;

		public static int MainController { get { return mainController; } set { mainController = value; } }
		public static bool GamepadDeadZoneCircular { get { return gamepadDeadZoneCircular; } set { gamepadDeadZoneCircular = value; } }

		/// <summary>
		/// Reads the pads and the keyboard
		/// </summary>
		public static void Update()
		{
			GamePadState[] states = new GamePadState[4];
			for (int i = 0; i < 4; i++)
				states[i] = GamePad.GetState(i, gamepadDeadZoneCircular ? GamePadDeadZone.Circular : GamePadDeadZone.IndependentAxes);

			KeyboardState keyboard = Keyboard.GetState();
			// Whenever any key is held, the keyboard replaces pad one's whole state for that
			// frame, so pad one's own input is ignored.
			if (keyboard.GetPressedKeys().Length > 0)
				states[0] = GetKeyboardState(keyboard);

			Update(states);
		}

		/// <summary>
		/// Takes the states of the four pads for this frame
		/// </summary>
		public static void Update(GamePadState[] states)
		{
			for (int i = 0; i < 4; i++)
			{
				// The old current state becomes the last state before the new one is stored.
				// Calling this twice in a frame would make presses look like holds.
				lastStates[i] = currentStates[i];
				currentStates[i] = states[i];
			}
		}

		public static GamePadState GetState(int controller)
		{
			return currentStates[controller];
		}

		public static bool IsGamePadButtonDown(Buttons button, int controller)
		{
			return currentStates[controller].IsButtonDown(button);
		}

		public static bool IsGamePadButtonPressed(Buttons button, int controller)
		{
			// True only on the frame a button goes from up to down.
			return currentStates[controller].IsButtonDown(button) && lastStates[controller].IsButtonUp(button);
		}

		public static GamePadState GetKeyboardState(KeyboardState keyboard)
		{
			// These two arrays pair by index: Enter gives Start, Escape gives Back, Space gives A,
			// and so on. They must keep the same length and order.
			Keys[] keys = { Keys.Enter, Keys.Escape, Keys.Space, Keys.B, Keys.X, Keys.Y, Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.Q, Keys.E, Keys.Z, Keys.C };
			Buttons[] buttons = { Buttons.Start, Buttons.Back, Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftTrigger, Buttons.RightTrigger };
			Buttons down = 0;
			for (int i = 0; i < keys.Length; i++)
			{
				if (keyboard.IsKeyDown(keys[i]))
					down |= buttons[i];
			}

			// WASD drives the left stick and IJKL the right stick. Z and C fill the triggers fully
			// as well as setting their trigger buttons.
			return new GamePadState(
				GetStick(keyboard, Keys.A, Keys.D, Keys.S, Keys.W),
				GetStick(keyboard, Keys.J, Keys.L, Keys.K, Keys.I),
				keyboard.IsKeyDown(Keys.Z) ? 1.0f : 0.0f,
				keyboard.IsKeyDown(Keys.C) ? 1.0f : 0.0f,
				down);
		}

		private static Vector2 GetStick(KeyboardState keyboard, Keys left, Keys right, Keys down, Keys up)
		{
			// Holding D and W gives (1, 1), which normalises to about (0.707, 0.707), so diagonals
			// are no longer than straight moves. Opposite keys cancel to zero, and zero is left as
			// is since it has no direction.
			Vector2 stick = new Vector2((keyboard.IsKeyDown(right) ? 1 : 0) - (keyboard.IsKeyDown(left) ? 1 : 0), (keyboard.IsKeyDown(up) ? 1 : 0) - (keyboard.IsKeyDown(down) ? 1 : 0));
			if (stick != Vector2.Zero)
				stick.Normalize();
			return stick;
		}
	}
}
