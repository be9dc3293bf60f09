/*
 * Checks the start of the game: the splash screen comes up with persistent storage, profile and
 * high score managers. It shows its prompt only after time has passed, and a Start press on any
 * pad moves on to the menu and makes that pad the main controller.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Glowbz.Tests
{
	[Collection("Game")]
	public class StartTests
	{
		private readonly GameFixture game;

		public StartTests(GameFixture game)
		{
			this.game = game;
		}

		[Fact]
		public void TheEngineStartsOnTheSplashScreen()
		{
			game.Run(() =>
			{
				Play.Restart();
				// Three real engine frames run after the restart before the splash screen is
				// inspected.
				for (int i = 0; i < 3; i++) game.Engine.RunOneFrame();

				Assert.NotNull(Play.Get<SplashScreenTitle>(Template.SplashScreenTitle));
				Assert.Equal("menu", Play.Get<SplashScreenController>(Template.SplashScreen).MenuScene);
				Assert.True(SceneManager.GetGameObject(Template.StorageManager).Persistent);
				Assert.True(SceneManager.GetGameObject(Template.ProfileManager).Persistent);
				Assert.True(SceneManager.GetGameObject(Template.HighScoreManager).Persistent);
				Assert.Null(Play.FindText("PRESS START"));

				// One more frame given 3.75 along with an empty pad state is enough to bring up
				// the prompt.
				Play.Frame(new GamePadState(), 3.75f);
				Assert.NotNull(Play.FindText("PRESS START"));
			});
		}

		[Fact]
		public void StartOnAnyPadLeadsOnToTheMenu()
		{
			game.Run(() =>
			{
				Play.Restart();
				Play.Frame();
				Assert.Null(SceneManager.GetGameObject(Template.MenuController));

				// Start is held only on the third pad, index 2, so after one scene update that pad
				// is the main controller. The last line sets it back to 0 for the other tests.
				Input.Update(new[] { new GamePadState(), new GamePadState(), new GamePadState(default, default, 0, 0, Buttons.Start), new GamePadState() });
				SceneManager.Update(Play.FrameTime);

				Assert.Equal(2, Input.MainController);
				Assert.NotNull(SceneManager.GetGameObject(Template.MenuController));
				Assert.Null(SceneManager.GetGameObject(Template.SplashScreen));
				Assert.NotNull(SceneManager.GetGameObject(Template.HighScoreManager));
				Input.MainController = 0;
			});
		}
	}
}
