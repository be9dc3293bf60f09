/*
 * Runs a round of play. It counts the level's time, watches the player's health and the glow power
 * against the level's target, and moves between levels, the return-to-menu question and game over.
 * Start looks up the player, high-score and profile objects once, so they must already be in the
 * scene. Glow power is set from outside through the public property; reaching the target finishes
 * the level, and once the level-complete image goes inactive the next level starts. Texts this
 * director adds stay up until the next Running frame clears them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Glowbz
{
	public class GameDirector : LevelController
	{
		/// <summary>
		/// ResetLevel always leaves this as Starting. UpdateController acts only in Running,
		/// ReturnToMenu and GameOver.
		/// </summary>
		private DirectorState state;
		
		/// <summary>
		/// The state restored when the player answers B to the return-to-menu question. It is
		/// always Running, since only the Running branch asks.
		/// </summary>
		private DirectorState prevState;

		private GameType gameType;
		private Difficulty difficulty;
		private int level;
		/// <summary>
		/// Seconds of unpaused, running play in the current level. ResetLevel resets it, and the
		/// boss warnings compare it with the boss spawner's delay.
		/// </summary>
		private float timer;
		/// <summary>
		/// Grows only while health is at or below zero. At DeathTime, two seconds, game over shows.
		/// </summary>
		private float deathTimer;
		
		private long score;
		private int credits;

		private float glowPowerTarget;
		private float glowPower;
		private Stats stats;
		
		private bool levelFinished;
		private bool levelComplete;
		private bool levelCompleteAssetsLoaded;
		/// <summary>
		/// Counts 0, 1 or 2: how many of the level's two boss warnings have been created.
		/// </summary>
		private int bossWarningCount;

		private GameObject dimmer;
		private GameObject returnToMenu;
		private GameObject areYouSure;
		private GameObject bossWarning;
		private GameObject levelCompleteImage;
		private GameObject pause;
		private PlayerController playerController;
		private HighScoreManager highScoreManager;
		private ProfileManager profileManager;
		private EnemyBossSpawner bossSpawner;
		/// <summary>
		/// Everything AddText created, so that ClearTexts can destroy all of it at once.
		/// </summary>
		private List<GameObject> texts = new List<GameObject>();

		public const float DeathTime = 2.0f;
		public const float BossWarningTime = 10.0f;

		public DirectorState State { get { return state; } set { state = value; } }
		public bool LevelFinished { get { return levelFinished; } }
		public float GlowPower { get { return glowPower; } set { glowPower = value; } }
		public float GlowPowerTarget { get { return glowPowerTarget; } }
		public long Score { get { return score; } set { score = value; } }
		public int Credits { get { return credits; } set { credits = value; } }
		public Stats Stats { get { return stats; } }
		public float Timer { get { return timer; } }
		public int Level { get { return level; } }

		/// <summary>
		/// The screen and a margin around it, so that what spawns outside can fly in
		/// </summary>
		public Rectangle GameObjectActiveArea
		{
			// For a 1280 by 720 screen this is (-100, -100, 1480, 920), covering x from -100 to
			// 1380 and y from -100 to 820.
			get { return new Rectangle(-100, -100, (int)Engine.Screen.X + 200, (int)Engine.Screen.Y + 200); }
		}

		public override void Start()
		{
			// These three objects must exist when Start runs, as they are looked up only here.
			playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
			highScoreManager = SceneManager.GetGameObject(Template.HighScoreManager).GetComponent<HighScoreManager>();
			profileManager = SceneManager.GetGameObject(Template.ProfileManager).GetComponent<ProfileManager>();

			level = 1;
			score = 0;
			credits = 0;
			// Besides setting up the first level, this sets the state to Starting.
			ResetLevel();
		}

	    protected override void UpdateController(float time)
        {
			base.UpdateController(time);

			switch(state)
			{
				case DirectorState.Running:
					// LevelLoader creates the director with IgnorePause, so it keeps updating
					// while paused and can lift the pause itself. While paused, the rest of this
					// branch is skipped and the timers stand still.
					if(Input.IsGamePadButtonPressed(Buttons.Start, Input.MainController))
					{
						SceneManager.Paused = !SceneManager.Paused;
					}
					if(SceneManager.Paused)
					{
						break;
					}
					// Back opens the question and skips the rest of the frame, so neither the
					// timers nor the level checks move.
					if(Input.IsGamePadButtonPressed(Buttons.Back, Input.MainController))
					{
						AskReturnToMenu();
						break;
					}

					// Removes level stats shown at the end of the previous level as soon as play
					// runs again.
					ClearTexts();
					timer += time;
					UpdateBossWarnings();

					// Death is checked first, so a dead player can't finish the level in the same
					// frame. The other two branches run only while health is above zero.
					if(playerController.Health <= 0)
					{
						deathTimer += time;
						if(deathTimer >= DeathTime) ShowGameOver();
					}
					else if(!levelFinished && glowPower >= glowPowerTarget)
					{
						// Runs once per level, because levelFinished stays true until ResetLevel.
						// Reaching the target again therefore creates no second image.
						FinishLevel();
					}
					else if(levelFinished && !levelCompleteImage.Active)
					{
						// Order matters here. The stats are shown before level++ and before
						// ResetLevel replaces them, so after level 1 it reads "Level 1 complete"
						// with level 1's numbers.
						ShowLevelStats();
						level++;
						ResetLevel();
						Templates.CreatePreGameScreen();
					}
					break;

				case DirectorState.ReturnToMenu:
					if(Input.IsGamePadButtonPressed(Buttons.A, Input.MainController))
					{
						SceneManager.Paused = false;
						SceneManager.LoadScene("menu");
					}
					else if(Input.IsGamePadButtonPressed(Buttons.B, Input.MainController))
					{
						// B undoes AskReturnToMenu: the three overlay objects go, the earlier
						// state returns and the pause lifts.
						dimmer.Destroy();
						returnToMenu.Destroy();
						areYouSure.Destroy();
						state = prevState;
						SceneManager.Paused = false;
					}
					break;

				case DirectorState.GameOver:
					if(Input.IsGamePadButtonPressed(Buttons.A, Input.MainController))
					{
						SceneManager.LoadScene("menu");
					}
					break;
			}
		}

		/// <summary>
		/// Sets the level up: its target, and the spawners afresh
		/// </summary>
		private void ResetLevel()
		{
			// Level 1 needs 1000, level 2 needs 1500, level 3 needs 2000, and so on.
			glowPowerTarget = 1000 + (level - 1) * 500;
			glowPower = 0;
			timer = 0;
			deathTimer = 0;
			levelFinished = false;
			bossWarningCount = 0;
			stats = new Stats();
			// Home is set visible again at every reset.
			SceneManager.GetGameObject(Template.Home).Visible = true;

			foreach(GameObject gameObject in SceneManager.GameObjects)
			{
				if(gameObject.Template == Template.Spawner)
				{
					// Start is called again on each Spawner-template object. The last one carrying
					// an EnemyBossSpawner becomes bossSpawner; if none does, bossSpawner keeps its
					// earlier value.
					gameObject.Start();
					if(gameObject.GetComponent<EnemyBossSpawner>() != null) bossSpawner = gameObject.GetComponent<EnemyBossSpawner>();
				}
			}

			state = DirectorState.Starting;
		}

		/// <summary>
		/// The target is reached: the chain vanishes, home hides and the level-complete image shows
		/// </summary>
		private void FinishLevel()
		{
			levelFinished = true;
			// The player's trail chain is emptied as the level ends.
			playerController.GetComponent<Trail>().Chain.Clear();
			levelCompleteImage = Templates.CreateCenterZoomFadeImage("textures/game/level_complete");
		}

		private void UpdateBossWarnings()
		{
			if(bossSpawner == null) return;

			// With the boss delay of 90 set in LevelLoader, the first warning comes at 80 s and
			// the second at 90 s. The count makes each warning appear only once, and a delay under
			// 10 s makes the first fire at once.
			if(bossWarningCount == 0 && timer >= bossSpawner.InitialDelay - BossWarningTime)
			{
				bossWarning = Templates.CreateBossWarning(1);
				bossWarningCount++;
			}
			else if(bossWarningCount == 1 && timer >= bossSpawner.InitialDelay)
			{
				bossWarning = Templates.CreateBossWarning(0);
				bossWarningCount++;
			}
		}

		private void AskReturnToMenu()
		{
			// The state is saved before switching, so that B can restore it.
			prevState = state;
			state = DirectorState.ReturnToMenu;
			SceneManager.Paused = true;

			dimmer = Templates.CreateScreenDimmer(.75f);
			// The scene is paused, so the dimmer must ignore the pause to keep updating.
			dimmer.IgnorePause = true;
			returnToMenu = Templates.CreateText(DrawOrder.ScreenDimmerOverlayText, SceneManager.FontGameLarge, Engine.ScreenCenter - new Vector2(0, 40), "Return to menu?", Core.TextColor, HorizontalAlignment.Center, VerticalAlignment.Center);
			areYouSure = Templates.CreateText(DrawOrder.ScreenDimmerOverlayText, SceneManager.FontGame, Engine.ScreenCenter + new Vector2(0, 40), "A - Yes     B - No", Color.White, HorizontalAlignment.Center, VerticalAlignment.Center);
		}

		private void ShowLevelStats()
		{
			stats.CalculateRatios();
			// On a 720-high screen the heading sits at y 420, and the four stat lines start one
			// FontStats line below it.
			AddText(SceneManager.FontStats, Engine.ScreenCenter.Y + 60, string.Format("Level {0} complete", level), Core.TextColor);
			AddStatsTexts(Engine.ScreenCenter.Y + 60 + SceneManager.FontStats.LineSpacing);
		}

		/// <summary>
		/// The player is dead: the score, the stats and the high-score table
		/// </summary>
		private void ShowGameOver()
		{
			state = DirectorState.GameOver;
			stats.CalculateRatios();

			// "Player" is used when no gamer is signed in.
			string name = profileManager.Gamer != null ? profileManager.Gamer.Gamertag : "Player";
			// The place returned chooses which table row is drawn in the text colour, and a place
			// of 0 or more also shows the congratulations image.
			int place = highScoreManager.AddScore(name, score, level);

			if(profileManager.Profile != null)
			{
				profileManager.Profile.Level = level;
				profileManager.Profile.Score = score;
				profileManager.Profile.Credits = credits;
			}
			profileManager.SaveProfile();

			dimmer = Templates.CreateScreenDimmer(.85f);
			AddText(SceneManager.FontGameLarge, Engine.TitleSafeArea.Top + 30, "Game Over", Core.TextColor);
			AddText(SceneManager.FontGame, Engine.TitleSafeArea.Top + 100, string.Format("Score: {0:N0}   Level: {1}", score, level), Color.White);
			// AddStatsTexts returns the y just below its four lines; the high-score table starts
			// 10 pixels lower.
			float y = AddStatsTexts(Engine.TitleSafeArea.Top + 140) + 10;

			List<ScoreRecord> scores = highScoreManager.HighScores.Scores;
			for(int i = 0; i < scores.Count; i++)
			{
				// The rank is padded to 2 characters, the name is left-aligned in 16, and the
				// score is right-aligned in 12 with digit grouping.
				AddText(SceneManager.FontScore, y + i * SceneManager.FontScore.LineSpacing, string.Format("{0,2}. {1,-16} {2,12:N0}   Level {3}", i + 1, scores[i].Name, scores[i].Score, scores[i].Level), i == place ? Core.TextColor : Color.White);
			}
			AddText(SceneManager.FontGame, Engine.TitleSafeArea.Bottom - 20, "PRESS A FOR MENU", Color.White);

			if(place >= 0)
			{
				Templates.Create(Template.CongratulationsImage, new Vector2(Engine.TitleSafeArea.Right - 130, Engine.ScreenCenter.Y), new Sprite(Engine.Load<Texture2D>("textures/game/congratulations"), DrawOrder.ScreenDimmerOverlay), new CongratulationsImageController());
			}
		}

		private float AddStatsTexts(float y)
		{
			// P0 prints each ratio as a whole-number percentage, so CalculateRatios must run
			// first. Both callers do this.
			string[] lines = {
				string.Format("Enemies killed: {0} / {1} ({2:P0})", stats.enemiesKilled, stats.enemiesSpawned, stats.enemyKillRatio),
				string.Format("Glowbz burst: {0} / {1} ({2:P0})", stats.glowbzKilled, stats.glowbzSpawned, stats.glowbKillRatio),
				string.Format("Glow collected: {0} / {1} ({2:P0})", stats.glowzCollected, stats.glowzSpawned, stats.glowCollectionRatio),
				string.Format("Shots hit: {0} / {1} ({2:P0})", stats.shotsHit, stats.shotsFired, stats.hitRatio) };

			foreach(string line in lines)
			{
				AddText(SceneManager.FontStats, y, line, Color.White);
				y += SceneManager.FontStats.LineSpacing;
			}
			return y;
		}

		private void AddText(SpriteFont font, float y, string text, Color color)
		{
			// Each text is centred horizontally, hangs from y, and is kept for ClearTexts.
			texts.Add(Templates.CreateText(DrawOrder.ScreenDimmerOverlayText, font, new Vector2(Engine.ScreenCenter.X, y), text, color, HorizontalAlignment.Center, VerticalAlignment.Top));
		}

		private void ClearTexts()
		{
			foreach(GameObject text in texts)
			{
				text.Destroy();
			}
			texts.Clear();
		}
	}
}
