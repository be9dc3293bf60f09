/*
 * Drives the menu scene with simulated pad presses and checks navigation, the music volume item,
 * the speaker bars, the help pages, the buy item and exiting. Each test runs its body through
 * game.Run and starts from a freshly loaded menu. It then reads results back from the
 * MenuController, SceneManager, AudioManager and MediaPlayer. Tests that change global state, such
 * as volumes or trial simulation, set it back before they finish, because every class in the Game
 * collection uses the same GameFixture.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Glowbz.Tests
{
	/// <summary>
	/// xUnit does not run tests of one collection in parallel, which matters here because they all
	/// drive the same engine and static managers.
	/// </summary>
	[Collection("Game")]
	public class MenuTests
	{
		private readonly GameFixture game;

		public MenuTests(GameFixture game)
		{
			this.game = game;
		}

		/// <summary>
		/// Each test starts from this newly loaded menu scene and reaches its controller through
		/// the MenuController template.
		/// </summary>
		private static MenuController LoadMenu()
		{
			Play.Load("menu");
			return Play.Get<MenuController>(Template.MenuController);
		}

		[Fact]
		public void TheArrowsStepOverADisabledItemAndPlayLoadsTheGame()
		{
			game.Run(() =>
			{
				MenuController menu = LoadMenu();
				Assert.Equal(4, menu.Items.Count);
				// Disabling item 1 sets up the skip: from item 0, one press down must land on 2,
				// not 1.
				menu.Items[1].State = MenuItemState.Disabled;

				Play.Press(Buttons.DPadDown);
				Assert.Equal(2, menu.ActiveItemIndex);
				Assert.Equal(MenuItemState.Active, menu.Items[2].State);
				Assert.Equal(MenuItemState.Inactive, menu.Items[0].State);
				// Up from 2 skips back over 1 to 0, and up from 0 wraps round to the last item, 3;
				// the down press after that wraps from 3 back to the first item before A.
				Play.Press(Buttons.DPadUp);
				Assert.Equal(0, menu.ActiveItemIndex);
				Play.Press(Buttons.DPadUp);
				Assert.Equal(3, menu.ActiveItemIndex);
				Play.Press(Buttons.DPadDown);

				Play.Press(Buttons.A);
				Assert.NotNull(SceneManager.GetGameObject(Template.GameDirector));
			});
		}

		[Fact]
		public void TheMusicVolumeStaysWithinZeroAndTen()
		{
			game.Run(() =>
			{
				MenuController menu = LoadMenu();
				// Two presses down pass over item 1 and stop on item 2, the music volume item
				// whose label is read below.
				Play.Press(Buttons.DPadDown);
				Play.Press(Buttons.DPadDown);
				Label label = menu.Items[2].GameObject.GetComponentInChildren<Label>();

				// From 9, the first press right gives 10 and the second must not go past it; the
				// label shows the value times ten (100) and MediaPlayer.Volume the value over ten
				// (1.0).
				AudioManager.MusicVolume = 9;
				Play.Press(Buttons.DPadRight);
				Play.Press(Buttons.DPadRight);
				Assert.Equal(10, AudioManager.MusicVolume);
				Assert.Equal("Music Volume: 100", label.Text);
				Assert.Equal(1.0f, MediaPlayer.Volume, 3);

				// Likewise from 1, two presses left reach 0 and stay there, giving the label 0 and
				// a player volume of 0.0.
				AudioManager.MusicVolume = 1;
				Play.Press(Buttons.DPadLeft);
				Play.Press(Buttons.DPadLeft);
				Assert.Equal(0, AudioManager.MusicVolume);
				Assert.Equal("Music Volume: 0", label.Text);
				Assert.Equal(0.0f, MediaPlayer.Volume, 3);
				// Puts back 3, the music volume a start without a profile shows ("Music Volume:
				// 30").
				AudioManager.MusicVolume = 3;
			});
		}

		[Fact]
		public void TheSpeakerBarsShowTheVolumeAlsoAfterTheMenuStartsAgain()
		{
			game.Run(() =>
			{
				LoadMenu();
				Texture2D barOn = Engine.Load<Texture2D>("textures/main/volume_bar_on");
				// Counts active static images drawn with the lit bar texture; with false it counts
				// all of them, with true only those also visible. So ten lit bars may exist while
				// only as many as the volume are shown.
				Func<bool, int> barsOn = visible => SceneManager.GameObjects.FindAll(o => o.Active && o.Template == Template.StaticImage && o.GetComponent<Sprite>().Texture == barOn && (o.Visible || !visible)).Count;
				AudioManager.Volume = 4;
				// One frame lets the menu take up volume 4, then the scene is reset and two frames
				// pass before counting, so the bars built after the reset must still show 4.
				Play.Frame();
				SceneManager.Reset();
				Play.Frames(2);
				Assert.Equal(10, barsOn(false));
				Assert.Equal(4, barsOn(true));
				AudioManager.Volume = 5;
			});
		}

		[Fact]
		public void HelpPagesForwardAndBackAndReturnsToTheMenu()
		{
			game.Run(() =>
			{
				LoadMenu();
				// Item 1 opens help; one more frame after A lets the help screen appear before its
				// background sprite is looked up.
				Play.Press(Buttons.DPadDown);
				Play.Press(Buttons.A);
				Play.Frame();
				Sprite background = Play.Get<Sprite>(Template.Background);
				Func<int, bool> showsPage = page => background.Texture == Engine.Load<Texture2D>("textures/help/help_screen" + page);
				Assert.True(showsPage(0));
				// The first page has nothing to go back to, so the back hint is hidden.
				Assert.False(Play.FindText("B - Back").Visible);

				// Three presses of A from page 0 end on page 2, so the third press must not go
				// past the last page, where the next hint is hidden.
				Play.Press(Buttons.A);
				Play.Press(Buttons.A);
				Play.Press(Buttons.A);
				Assert.True(showsPage(2));
				Assert.False(Play.FindText("A - Next").Visible);
				Play.Press(Buttons.B);
				Assert.True(showsPage(1));
				Assert.True(Play.FindText("A - Next").Visible);
				Assert.True(Play.FindText("B - Back").Visible);

				// The pad's Back button leaves help from any page and brings back the menu
				// controller.
				Play.Press(Buttons.Back);
				Assert.NotNull(SceneManager.GetGameObject(Template.MenuController));
				Assert.Null(SceneManager.GetGameObject(Template.Help));
			});
		}

		[Fact]
		public void BuyStaysUnpaidInTrialAndGoesOnceTheGameIsPaid()
		{
			game.Run(() =>
			{
				MenuController menu = LoadMenu();
				Play.Frames(10);
				// While the game runs in trial mode, the fourth item is the buy item.
				MenuItemBuy buy = menu.Items[3] as MenuItemBuy;
				Assert.NotNull(buy);
				// Up from item 0 wraps to the buy item at 3.
				Play.Press(Buttons.DPadUp);

				// Choosing buy writes a console line mentioning the Marketplace; the game stays in
				// trial and the item stays listed.
				Assert.Contains("Marketplace", Play.ConsoleOutput(() => Play.Press(Buttons.A)));
				Assert.True(Guide.IsTrialMode);
				Assert.Contains(buy, menu.Items);

				try
				{
					// Leaving trial removes the buy item within one frame, deactivates its object
					// and puts the selection back on item 0. The finally block restores trial
					// simulation so later tests start in trial.
					Guide.SimulateTrialMode = false;
					Play.Frame();
					Assert.DoesNotContain(buy, menu.Items);
					Assert.False(buy.GameObject.Active);
					Assert.Equal(0, menu.ActiveItemIndex);
				}
				finally
				{
					Guide.SimulateTrialMode = true;
				}
			});
		}

		[Fact]
		public void BackInTheMenuEndsTheGame()
		{
			game.Run(() =>
			{
				LoadMenu();
				bool exiting = false;
				// The handler records the exit and cancels it so the shared engine keeps running
				// for the tests after this one.
				EventHandler<ExitingEventArgs> onExiting = (sender, e) => { exiting = true; e.Cancel = true; };
				game.Engine.Exiting += onExiting;
				try
				{
					// Back is pressed in one frame, and one real engine frame is run before the
					// exit flag is checked.
					Play.Frame(Buttons.Back);
					game.Engine.RunOneFrame();
				}
				finally
				{
					// Removing the handler in finally keeps it from cancelling exits in later
					// tests even when a frame throws.
					game.Engine.Exiting -= onExiting;
				}
				Assert.True(exiting);
			});
		}
	}
}
