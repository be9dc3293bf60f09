/*
 * Checks how the high score table and the player profile are read from and written to the storage
 * folder across restarts. StartOnStorage wipes the fixture's storage folder, optionally seeds the
 * profile file (named after the OS user) and the table file, restarts and presses Start past the
 * splash screen. GameOver plays one game to its end with a chosen score. The tests then read the
 * HighScoreManager, ProfileManager, AudioManager and the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Glowbz.Tests
{
	[Collection("Game")]
	public class ProfileTests
	{
		private readonly GameFixture game;
		/// <summary>
		/// Full paths inside the fixture's storage folder; the profile file takes the current OS
		/// user name.
		/// </summary>
		private readonly string tableFile, profileFile;

		public ProfileTests(GameFixture game)
		{
			this.game = game;
			tableFile = Path.Combine(game.StorageFolder, "highscores.xml");
			profileFile = Path.Combine(game.StorageFolder, Environment.UserName + ".xml");
		}

		/// <summary>
		/// A new start of the game on an empty or given storage folder, through the splash screen to the menu
		/// </summary>
		private void StartOnStorage(string profile = null, string table = null)
		{
			// Deleting the folder first keeps each start free of files written by earlier tests.
			if (Directory.Exists(game.StorageFolder)) Directory.Delete(game.StorageFolder, true);
			Directory.CreateDirectory(game.StorageFolder);
			if (profile != null)
				File.WriteAllText(profileFile, profile);
			if (table != null)
				File.WriteAllText(tableFile, table);
			Play.Restart();
			// Ten frames before Start and ten after let the splash screen and then the menu load
			// before the test reads anything.
			Play.Frames(10);
			Play.Press(Buttons.Start);
			Play.Frames(10);
		}

		/// <summary>
		/// Sets the score and drops health to zero, then expects the game over state within 150
		/// frames; a slow transition fails here rather than in a later assertion.
		/// </summary>
		private static void GameOver(long score)
		{
			GameDirector director = Play.StartGame();
			director.Score = score;
			Play.Get<PlayerController>(Template.Player).Health = 0;
			Play.Frames(150);
			Assert.Equal(DirectorState.GameOver, director.State);
		}

		[Fact]
		public void AFirstStartHasTheDefaultTableAndWritesNothing()
		{
			game.Run(() =>
			{
				StartOnStorage();
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				Assert.Equal(HighScoreList.MaxHighScores, table.Scores.Count);
				Assert.All(table.Scores, record => Assert.Equal(("Player", 1000m, 1), (record.Name, record.Score, record.Level)));
				// A start with the default table writes no file.
				Assert.Empty(Directory.GetFiles(game.StorageFolder));
			});
		}

		[Fact]
		public void ScoresGoInAtTheirPlaceAndTheTableKeepsTen()
		{
			game.Run(() =>
			{
				StartOnStorage();
				GameOver(1500);
				GameOver(1200);
				GameOver(1000);
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				// After three games the table is still ten long, with 1500 and 1200 in order above
				// the default 1000 scores.
				Assert.Equal(new decimal[] { 1500, 1200, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 }, table.Scores.Select(r => r.Score));
			});
		}

		[Fact]
		public void TheTableIsWrittenAfterAGameOverAndReadAtTheNextStart()
		{
			game.Run(() =>
			{
				StartOnStorage();
				GameOver(4000);
				Assert.Contains("4000", File.ReadAllText(tableFile));

				// Straight after Restart the top score is still the default 1000. The saved file
				// takes effect only after Start leaves the splash screen, when 4000 under the OS
				// user's name comes first.
				Play.Restart();
				Assert.Equal(1000, Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores.Scores[0].Score);
				Play.Press(Buttons.Start);
				Play.Frames(10);
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				Assert.Equal(4000, table.Scores[0].Score);
				Assert.Equal(Environment.UserName, table.Scores[0].Name);
				Assert.Equal(HighScoreList.MaxHighScores, table.Scores.Count);
			});
		}

		[Fact]
		public void ADamagedTableFileIsReportedAndTheGameStartsWithTheDefaultTable()
		{
			game.Run(() =>
			{
				// The table XML breaks off mid-element, so reading fails. The failure message goes
				// to the console and the default table is used.
				string console = Play.ConsoleOutput(() => StartOnStorage(table: "<?xml version=\"1.0\"?><HighScoreList><Scores><HighScoreRecord><Na"));
				Assert.Contains("Failed to serialize", console);
				HighScoreList table = Play.Get<HighScoreManager>(Template.HighScoreManager).HighScores;
				Assert.Equal(HighScoreList.MaxHighScores, table.Scores.Count);
				Assert.Equal(1000, table.Scores[0].Score);
			});
		}

		[Fact]
		public void TheProfileFileSetsTheVolumesAtStart()
		{
			game.Run(() =>
			{
				// Volume 4 and music volume 7 from the profile reach the AudioManager at load, and
				// MediaPlayer gets the music volume over ten, 0.7. Both volumes are then put back
				// to 5 and 3.
				StartOnStorage("<?xml version=\"1.0\"?><PlayerProfile><Name>me</Name><Level>3</Level><Score>77</Score><Volume>4</Volume><MusicVolume>7</MusicVolume></PlayerProfile>");
				ProfileManager profiles = Play.Get<ProfileManager>(Template.ProfileManager);
				Assert.Equal(77, profiles.Profile.Score);
				Assert.Equal(4, AudioManager.Volume);
				Assert.Equal(7, AudioManager.MusicVolume);
				Assert.Equal(0.7f, MediaPlayer.Volume, 3);
				AudioManager.Volume = 5;
				AudioManager.MusicVolume = 3;
			});
		}

		[Fact]
		public void ADamagedProfileFileIsReportedAndTheGameStartsWithTheDefaultVolumes()
		{
			game.Run(() =>
			{
				// A profile cut off mid-element is reported and the defaults stay: volume 5 and
				// music 3, shown as 30.
				string console = Play.ConsoleOutput(() => StartOnStorage("<?xml version=\"1.0\"?><PlayerProfile><Name>me</Name><Level>3</Lev"));
				Assert.Contains("Failed to serialize", console);
				MenuController menu = Play.Get<MenuController>(Template.MenuController);
				Assert.Equal("Music Volume: 30", menu.Items[2].GameObject.GetComponentInChildren<Label>().Text);
				Assert.Equal(5, AudioManager.Volume);
			});
		}

		[Fact]
		public void TheProfileIsSavedOnlyOnceTheGameLeavesTrial()
		{
			game.Run(() =>
			{
				StartOnStorage();
				// In trial mode a finished game leaves no profile file.
				GameOver(300);
				Play.Frames(10);
				Assert.False(File.Exists(profileFile));

				try
				{
					// Outside trial, the game over with 600 writes the profile; finally restores
					// trial simulation for the other tests.
					Guide.SimulateTrialMode = false;
					GameOver(600);
					Play.Frames(10);
				}
				finally
				{
					Guide.SimulateTrialMode = true;
				}
				string profile = File.ReadAllText(profileFile);
				Assert.Contains("<Score>600</Score>", profile);
				Assert.Contains("<Level>1</Level>", profile);
			});
		}
	}
}
