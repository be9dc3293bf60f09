using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Glowbz.Tests
{
	/// <summary>
	/// One real Engine for the whole run, on a thread of its own that owns the graphics context
	/// </summary>
	public class GameFixture : IDisposable
	{
		/// <summary>
		/// Actions run in order on the one thread below.
		/// </summary>
		private readonly BlockingCollection<Action> actions = new BlockingCollection<Action>();
		private readonly Thread thread;

		public Engine Engine { get; private set; }
		public string StorageFolder { get; private set; }

		public GameFixture()
		{
			// A fresh temp folder per run, made the data home, keeps saved files out of the user's
			// own and away from other runs.
			string data = Path.Combine(Path.GetTempPath(), "glowbz-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
			StorageFolder = Path.Combine(data, "Glowbz");
			// The thread runs until CompleteAdding ends the consuming enumeration.
			thread = new Thread(() => { foreach (Action action in actions.GetConsumingEnumerable()) action(); });
			thread.Start();
			// The Engine is made on the game's thread, and one frame is run before any test.
			Run(() => { Engine = new Engine(); Engine.RunOneFrame(); });
		}

		/// <summary>
		/// Runs the action on the game's thread and waits for it
		/// </summary>
		public void Run(Action action)
		{
			// The exception is captured so it is thrown again on the caller with its original
			// stack trace.
			ExceptionDispatchInfo error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				actions.Add(() =>
				{
					try { action(); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					finally { done.Set(); }
				});
				// Blocks the caller; an action that itself called Run would wait on the very
				// thread that has to run it.
				done.Wait();
			}
			error?.Throw();
		}

		public void Dispose()
		{
			// Disposed through the queue, so this must come before CompleteAdding.
			Run(() => Engine.Dispose());
			actions.CompleteAdding();
			thread.Join();
		}
	}

	[CollectionDefinition("Game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}

	/// <summary>
	/// Drives the scene as the Engine does, with pad states that a test hands in
	/// </summary>
	public static class Play
	{
		public const float FrameTime = 1.0f / 60.0f;

		public static void Frame(GamePadState pad, float time = FrameTime)
		{
			// Only pad one gets the state handed in; the other three are left empty.
			Input.Update(new[] { pad, new GamePadState(), new GamePadState(), new GamePadState() });
			SceneManager.Update(time);
		}

		public static void Frame(params Buttons[] buttons)
		{
			Frame(new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons));
		}

		public static void Frames(int count, params Buttons[] buttons)
		{
			for (int i = 0; i < count; i++) Frame(buttons);
		}

		/// <summary>
		/// Presses a button and lets it go
		/// </summary>
		public static void Press(Buttons button)
		{
			// The second frame releases the button, so the next press is seen as new.
			Frame(button);
			Frame();
		}

		/// <summary>
		/// Presses a key of player one's keyboard and lets it go, through the keyboard's mapping to pad one
		/// </summary>
		public static void Press(Keys key)
		{
			Frame(Input.GetKeyboardState(new KeyboardState(key)));
			Frame();
		}

		/// <summary>
		/// Runs the action and returns what it printed on the console
		/// </summary>
		public static string ConsoleOutput(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try { action(); }
			finally { Console.SetOut(console); }
			return output.ToString();
		}

		/// <summary>
		/// Starts afresh on the splash scene, as a new start of the game would
		/// </summary>
		public static void Restart()
		{
			SceneManager.Paused = false;
			// Nothing is left persistent, so no object is carried over into the fresh start.
			foreach (GameObject gameObject in SceneManager.GameObjects) gameObject.Persistent = false;
			SceneManager.LoadScene("splash");
			Frame();
		}

		public static void Load(string scene)
		{
			SceneManager.Paused = false;
			SceneManager.LoadScene(scene);
			Frame();
		}

		/// <summary>
		/// Loads the game scene and plays on from the pre-game screen
		/// </summary>
		public static GameDirector StartGame()
		{
			Load("game");
			// 40 frames of the pre-game screen pass before A is pressed.
			Frames(40);
			Press(Buttons.A);
			return Get<GameDirector>(Template.GameDirector);
		}

		/// <summary>
		/// Stops the level's powerup spawners, so that no powerup drifts into the idle ship
		/// </summary>
		public static void StopPowerupSpawners()
		{
			SceneManager.GameObjects.FindAll(o => o.GetComponent<PowerupSpawner>() != null).ForEach(o => o.Active = false);
		}

		public static T Get<T>(Template template) where T : GameComponent
		{
			GameObject gameObject = SceneManager.GetGameObject(template);
			return gameObject == null ? null : gameObject.GetComponent<T>();
		}

		public static GameObject FindText(string text)
		{
			return SceneManager.GameObjects.Find(o => o.Active && o.GetComponent<Label>() != null && o.GetComponent<Label>().Text == text);
		}

		public static int Count(Template template)
		{
			return SceneManager.GameObjects.FindAll(o => o.Active && o.Template == template).Count;
		}
	}
}
