/*
 * Tests of the game's flow on the shared fixture: finishing a level, pausing, leaving for the
 * menu, game over with and without a high score, and when the boss is announced. Each test drives
 * the scene frame by frame through Play and reads the director's state, timer and level, along
 * with the labels and objects found in the scene.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Glowbz.Tests
{
	[Collection("Game")]
	public class GameTests
	{
		private readonly GameFixture game;

		public GameTests(GameFixture game)
		{
			this.game = game;
		}

		[Fact]
		public void ACompletedLevelLeadsToTheNextWithAHigherTargetAndFasterEnemies()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				Assert.Equal(DirectorState.Running, director.State);
				Assert.Equal(1, director.Level);
				Play.Frames(60);
				// Sixty frames of a sixtieth of a second give a timer of about one second.
				Assert.InRange(director.Timer, 0.9f, 1.1f);

				director.GlowPower = director.GlowPowerTarget;
				Play.Frame();
				// The level ends on the frame after glow power reaches its target; the home object
				// is hidden one frame later.
				Assert.True(director.LevelFinished);
				Assert.Equal(1, Play.Count(Template.LevelCompleteImage));
				Play.Frame();
				Assert.False(SceneManager.GetGameObject(Template.Home).Visible);

				// After 130 more frames level 2 has begun, with a target of 1500 and glow power,
				// timer and finished flag reset, and it waits in the Starting state for a press of
				// A.
				Play.Frames(130);
				Assert.Equal(2, director.Level);
				Assert.Equal(1500, director.GlowPowerTarget);
				Assert.Equal(0, director.GlowPower);
				Assert.Equal(0, director.Timer);
				Assert.False(director.LevelFinished);
				Assert.Equal(DirectorState.Starting, director.State);
				Assert.NotNull(Play.FindText("Level 1 complete"));

				Play.Frames(40);
				Play.Press(Buttons.A);
				Assert.Equal(DirectorState.Running, director.State);
				Assert.Null(Play.FindText("Level 1 complete"));
				Assert.True(SceneManager.GetGameObject(Template.Home).Visible);
				// The first grunt of the level, caught as it comes, before a glowb it rams can destroy it
				EnemyGrunt grunt = null;
				// Watches up to ten seconds for the first grunt, and reads its speed as soon as it
				// appears, before a glowb it rams can remove it.
				for (int frame = 0; frame < 60 * 10 && grunt == null; frame++)
				{
					Play.Frame();
					grunt = SceneManager.GameObjects.Where(o => o.Active && o.Template == Template.EnemyGrunt).Select(o => o.GetComponent<EnemyGrunt>()).FirstOrDefault();
				}
				Assert.NotNull(grunt);
				// On level 2 a grunt's base speed of 100 is raised by the fraction
				// SpeedLevelIncrease, checked to three decimals.
				Assert.Equal(100 * (1 + EnemyGrunt.SpeedLevelIncrease), grunt.Speed, 3);
			});
		}

		[Fact]
		public void StartPausesAndResumes()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				GameObject pauseSign = SceneManager.GetGameObject(Template.PauseSign);
				Assert.False(pauseSign.Visible);

				Play.Press(Buttons.Start);
				Assert.True(SceneManager.Paused);
				Assert.True(pauseSign.Visible);
				// While paused, thirty frames pass and the timer doesn't move; after resuming, it
				// runs again.
				float timer = director.Timer;
				Play.Frames(30);
				Assert.Equal(timer, director.Timer);

				Play.Press(Buttons.Start);
				Assert.False(SceneManager.Paused);
				Assert.False(pauseSign.Visible);
				Play.Frames(30);
				Assert.True(director.Timer > timer);
			});
		}

		[Fact]
		public void BackAsksWhetherToReturnToTheMenu()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				Play.Press(Buttons.Back);
				Assert.Equal(DirectorState.ReturnToMenu, director.State);
				Assert.NotNull(Play.FindText("Return to menu?"));
				float timer = director.Timer;
				Play.Frames(30);
				Assert.Equal(timer, director.Timer);

				// B turns the question down and play goes on; Back and then A leaves for the menu,
				// which removes the director and unpauses the scene.
				Play.Press(Buttons.B);
				Assert.Equal(DirectorState.Running, director.State);
				Assert.Null(Play.FindText("Return to menu?"));
				Play.Frames(30);
				Assert.True(director.Timer > timer);

				Play.Press(Buttons.Back);
				Play.Press(Buttons.A);
				Assert.Null(SceneManager.GetGameObject(Template.GameDirector));
				Assert.NotNull(SceneManager.GetGameObject(Template.MenuController));
				Assert.False(SceneManager.Paused);
			});
		}

		private static GameDirector DieWithScore(long score)
		{
			// A fresh start from the splash scene comes first, so each death begins from a newly
			// loaded game.
			Play.Restart();
			GameDirector director = Play.StartGame();
			director.Score = score;
			Play.Get<PlayerController>(Template.Player).Health = 0;
			// The state is still Running five frames before DeathTime and GameOver five frames
			// after it, so the switch comes within five frames of the death time.
			Play.Frames((int)(GameDirector.DeathTime * 60) - 5);
			Assert.Equal(DirectorState.Running, director.State);
			Play.Frames(10);
			Assert.Equal(DirectorState.GameOver, director.State);
			Assert.NotNull(Play.FindText("Game Over"));
			return director;
		}

		[Fact]
		public void GameOverWithoutAHighScoreLeavesTheTable()
		{
			game.Run(() =>
			{
				DieWithScore(500);
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				// Every entry in the table holds 1000, so a score of 500 doesn't enter it and no
				// congratulations image appears.
				Assert.All(table.Scores, record => Assert.Equal(1000, record.Score));
				Assert.Equal(0, Play.Count(Template.CongratulationsImage));

				Play.Press(Buttons.A);
				Assert.NotNull(SceneManager.GetGameObject(Template.MenuController));
			});
		}

		[Fact]
		public void GameOverWithAHighScoreEntersTheTable()
		{
			game.Run(() =>
			{
				DieWithScore(5000);
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				// The score comes first, under the signed-in gamer's name, which is the system
				// user name, and the table keeps exactly MaxHighScores entries.
				Assert.Equal(5000, table.Scores[0].Score);
				Assert.Equal(Environment.UserName, table.Scores[0].Name);
				Assert.Equal(1, table.Scores[0].Level);
				Assert.Equal(HighScoreList.MaxHighScores, table.Scores.Count);
				Assert.Equal(1, Play.Count(Template.CongratulationsImage));
				// The score also reaches the player's profile.
				Assert.Equal(5000, Play.Get<ProfileManager>(Template.ProfileManager).Profile.Score);
			});
		}

		[Fact]
		public void TheBossIsAnnouncedTenSecondsAheadAndWhenItComes()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				PlayerController player = Play.Get<PlayerController>(Template.Player);
				Func<float, BossWarning> playTo = time =>
				{
					while (director.Timer < time)
					{
						player.Health = player.MaxHealth;
						// Steps of a quarter second keep the run to 92 seconds of game time short;
						// health is refilled so the player lives through it.
						Play.Frame(new GamePadState(), 0.25f);
					}
					GameObject warning = SceneManager.GameObjects.LastOrDefault(o => o.Active && o.Template == Template.BossWarning);
					return warning == null ? null : warning.GetComponent<BossWarning>();
				};

				// No warning shows before 80 seconds; at 80.5 the warning is 1, ten seconds ahead
				// of the boss, and at 90.5 it is 0, when the boss comes.
				Assert.Null(playTo(79.5f));
				Assert.Equal(1, playTo(80.5f).Warning);
				Assert.Equal(0, playTo(90.5f).Warning);
				playTo(92f);
				Assert.Equal(1, Play.Count(Template.EnemyBoss));
			});
		}
	}
}
