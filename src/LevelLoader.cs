/*
 * Builds a scene's objects from its name, and a name it doesn't know creates nothing. Splash
 * creates the three persistent managers and the title, menu builds the menu and may start music,
 * help shows help, and game creates the director, player, HUD and spawners. Enemy spawners pass
 * through AddEnemySpawner, which fills their shared settings, and CreateBar sets each HUD bar's
 * pivot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Glowbz
{
	/// <summary>
	/// Builds the scenes of the game through Templates
	/// </summary>
	public static class LevelLoader
	{
		/// <summary>
		/// The four edge flags combined, so spawns come from any side of the screen.
		/// </summary>
		private const Spawner.SpawnRegion Edges = Spawner.SpawnRegion.Left | Spawner.SpawnRegion.Right | Spawner.SpawnRegion.Top | Spawner.SpawnRegion.Bottom;

		public static void LoadLevel(string name)
		{
			switch(name)
			{
				case "splash":
					// These three managers are marked Persistent; nothing else in the shown scenes
					// is.
					Templates.Create(Template.StorageManager, Vector2.Zero, new StorageManager()).Persistent = true;
					Templates.Create(Template.ProfileManager, Vector2.Zero, new ProfileManager()).Persistent = true;
					Templates.Create(Template.HighScoreManager, Vector2.Zero, new HighScoreManager()).Persistent = true;
					Templates.Create(Template.SplashScreenTitle, Engine.ScreenCenter - new Vector2(0, 80), new Sprite(Engine.Load<Texture2D>("textures/main/title"), DrawOrder.AlphaBlend), new SplashScreenTitle());
					Templates.Create(Template.SplashScreen, Vector2.Zero, new SplashScreenController { MenuScene = "menu" });
					break;

				case "menu":
				// The second name builds the same menu but starts no new song.
				case "menu_noreset_music":
					LoadMenu(name == "menu");
					break;

				case "help":
					Templates.Create(Template.Help, Vector2.Zero, new HelpController());
					break;

				case "game":
					LoadGame();
					break;
			}
		}

		private static void LoadMenu(bool startMusic)
		{
			Templates.CreateBackground("textures/main/menu_background");
			Templates.Create(Template.StaticImage, new Vector2(Engine.ScreenCenter.X, Engine.TitleSafeArea.Top + 80), new Sprite(Engine.Load<Texture2D>("textures/main/title"), DrawOrder.AlphaBlend));

			MenuController menu = new MenuController { ItemSpacing = 12, HAlign = HorizontalAlignment.Center, VAlign = VerticalAlignment.Center };
			Templates.Create(Template.MenuController, Engine.ScreenCenter + new Vector2(0, 100), menu);
			menu.AddMenuItem(Templates.CreateMenuItem("Play", new MenuItem { Scene = "game" }));
			menu.AddMenuItem(Templates.CreateMenuItem("Help", new MenuItem { Scene = "help" }));
			// The volume item gets an empty label here.
			menu.AddMenuItem(Templates.CreateMenuItem("", new MenuItemMusicVolume()));
			menu.AddMenuItem(Templates.CreateMenuItem("Buy", new MenuItemBuy()));

			Templates.Create(Template.VolumeDisplay, Vector2.Zero, new VolumeDisplayController());
			Templates.Create(Template.ExitGame, Vector2.Zero, new ExitGameController());

			if(startMusic) AudioManager.Play(Engine.Load<Song>(Core.GetRandomSong()));
		}

		private static void LoadGame()
		{
			// IgnorePause lets the director keep updating while paused, so it can unpause.
			Templates.Create(Template.GameDirector, Vector2.Zero, new GameDirector()).IgnorePause = true;
			Templates.CreatePreGameScreen();
			Templates.Create(Template.EnemyList, Vector2.Zero, new EnemyList());
			Templates.Create(Template.GlowbList, Vector2.Zero, new GlowbList());
			Templates.Create(Template.Home, Engine.ScreenCenter, new Sprite(Engine.Load<Texture2D>("textures/game/home"), DrawOrder.Additive), new HomeController());
			Templates.CreatePlayer(Engine.ScreenCenter + new Vector2(0, 120));

			// the HUD
			Templates.Create(Template.ScoreText, Vector2.Zero, new Label { Font = SceneManager.FontGame, HorizontalAlignment = HorizontalAlignment.Right }, new ScoreText());
			Templates.Create(Template.GameTimerText, Vector2.Zero, new Label { Font = SceneManager.FontTimer, HorizontalAlignment = HorizontalAlignment.Center }, new GameTimerText());
			Templates.Create(Template.GlowPowerText, Vector2.Zero, new Label { Font = SceneManager.FontGame }, new GlowPowerText());
			// The origin is a share of the bar's width: 0.5 is the middle, 1.0 the right end and
			// 0.0 the left end.
			Templates.Create(Template.GlowPowerBar, Vector2.Zero, CreateBar("textures/game/glow_power_bar", 0.5f), new PlayerGlowPowerBar());
			Templates.Create(Template.GlowPowerBarLeftEnd, Vector2.Zero, CreateBar("textures/game/bar_end", 1.0f), new PlayerGlowPowerBarLeftEnd());
			Templates.Create(Template.EnergyBar, Vector2.Zero, CreateBar("textures/game/energy_bar", 0.0f), new PlayerEnergyBar());
			Templates.Create(Template.EnergyBarRightEnd, Vector2.Zero, CreateBar("textures/game/bar_end", 0.0f), new PlayerEnergyBarRightEnd());
			Templates.Create(Template.EnergyText, Vector2.Zero, new Label { Font = SceneManager.FontGame, HorizontalAlignment = HorizontalAlignment.Left }, new PlayerEnergyText());
			Templates.Create(Template.HealthBar, Vector2.Zero, CreateBar("textures/game/health_bar", 1.0f), new PlayerHealthBar());
			Templates.Create(Template.HealthBarLeftEnd, Vector2.Zero, CreateBar("textures/game/bar_end", 1.0f), new PlayerHealthBarLeftEnd());
			Templates.Create(Template.HealthText, Vector2.Zero, new Label { Font = SceneManager.FontGame, HorizontalAlignment = HorizontalAlignment.Right }, new PlayerHealthText());
			Templates.Create(Template.PauseSign, Vector2.Zero, new Sprite(Engine.Load<Texture2D>("textures/game/pause"), DrawOrder.ScreenDimmerOverlay), new PauseController()).IgnorePause = true;
			// Offers every PowerupType except Score.
			Templates.CreatePowerupPurchasePanel(new Vector2(Engine.ScreenCenter.X, Engine.TitleSafeArea.Bottom - 80),
				new[] { PowerupType.Health, PowerupType.Energy, PowerupType.Speed, PowerupType.Damage, PowerupType.Attract, PowerupType.Home, PowerupType.Bonus });

			// glow and glowbz
			Templates.Create(Template.Spawner, Vector2.Zero, new GlowSpawner { Active = true, GlowType = GlowType.Red, Speed = 40, SpawnInterval = 2, SpawnIntervalRandomModifier = 2, SpawnRegions = Edges, AngleVariation = 20 });
			// Blue glow uses interval 8 with modifier 4, against red's 2 and 2, so blue turns up
			// less often.
			Templates.Create(Template.Spawner, Vector2.Zero, new GlowSpawner { Active = true, GlowType = GlowType.Blue, Speed = 30, SpawnInterval = 8, SpawnIntervalRandomModifier = 4, SpawnRegions = Edges, AngleVariation = 20 });
			// The first glowb comes about a second in, then one every 4 to 6 s, each with 20
			// health.
			Templates.Create(Template.Spawner, Vector2.Zero, new GlowbSpawner { InitialDelay = 1, SpawnInterval = 4, SpawnIntervalRandomModifier = 2, SpawnRegions = Edges, AngleVariation = 30, Speed = 40, Health = 20 });

			// powerups, after the level's first ten seconds
			foreach(PowerupType powerupType in new[] { PowerupType.Speed, PowerupType.Damage, PowerupType.Attract, PowerupType.Home, PowerupType.Bonus })
			{
				// Each of these five types uses interval 40 with a random modifier of 20.
				Templates.Create(Template.Spawner, Vector2.Zero, new PowerupSpawner { PowerupType = powerupType, SpawnInterval = 40, SpawnIntervalRandomModifier = 20, SpawnRegions = Edges, AngleVariation = 20 });
			}

			// enemies, from the easy to the hard
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.Grunt, 5, 3, 10, 100, 100, 0);
			// After the enemy type, the arguments are initial delay, interval, health, speed,
			// score and starburst chance. Sentries, for example, start at 15 s with interval 6 and
			// modifier 3.
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.GruntSentry, 15, 6, 20, 80, 150, 0);
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.GruntCaptain, 25, 10, 40, 70, 300, 5);
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.HealthTransport, 30, 25, 30, 60, 200, 0);
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.EnergyTransport, 35, 25, 30, 60, 200, 0);
			AddEnemySpawner(new EnemyHarvesterSpawner { MaxEnergy = 100, EnergyRegenerationRate = 25, AttractRange = 150, WeaponRange = 200 }, EnemyType.Harvester, 40, 20, 60, 50, 400, 5);
			AddEnemySpawner(new EnemyRaiderSpawner { RaiderStealRate = 33, RaiderStealCapacity = 250 }, EnemyType.Raider, 45, 30, 80, 80, 500, 5);
			AddEnemySpawner(new EnemyGruntSpawner(), EnemyType.Zapper, 60, 25, 60, 80, 500, 10);
			AddEnemySpawner(new EnemyAssassinSpawner { ShotCount = 4, ShotTime = .33f, BurstTime = 3, LaserSpeed = 400, LaserDamage = 20 }, EnemyType.Assassin, 70, 30, 80, 60, 700, 25);
			AddEnemySpawner(new EnemyHunterSpawner(), EnemyType.Hunter, 80, 30, 100, 90, 800, 20);
			// Interval 0 gives a random modifier of 0, and GameDirector times its two boss
			// warnings from this InitialDelay of 90, at 80 s and 90 s.
			AddEnemySpawner(new EnemyBossSpawner { RepeatCount = 1, MaxEnergy = 100, EnergyRegenerationRate = 50, LaserSpeed = 400, LaserDamage = 100 }, EnemyType.Boss, 90, 0, 1000, 120, 5000, 100);

			// Music starts at each load of the game scene.
			AudioManager.Play(Engine.Load<Song>(Core.GetRandomSong()));
		}

		/// <summary>
		/// The parameter takes EnemyGruntSpawner, so its subclasses with their own extra settings
		/// pass through here. Every enemy spawner gets Edges and AngleVariation 20.
		/// </summary>
		private static void AddEnemySpawner(EnemyGruntSpawner spawner, EnemyType enemyType, float initialDelay, float spawnInterval, int health, float speed, uint score, float starburstChance)
		{
			spawner.EnemyType = enemyType;
			spawner.InitialDelay = initialDelay;
			spawner.SpawnInterval = spawnInterval;
			// The random modifier is always half the interval; for example, 30 gives 15.
			spawner.SpawnIntervalRandomModifier = spawnInterval / 2;
			spawner.Health = health;
			spawner.Speed = speed;
			spawner.Score = score;
			spawner.StarburstChance = starburstChance;
			spawner.SpawnRegions = Edges;
			spawner.AngleVariation = 20;
			Templates.Create(Template.Spawner, Vector2.Zero, spawner);
		}

		/// <summary>
		/// A bar's sprite, its origin at the given share of its width
		/// </summary>
		private static Sprite CreateBar(string texture, float originX)
		{
			Sprite sprite = new Sprite(Engine.Load<Texture2D>(texture), DrawOrder.AlphaBlend);
			// A 200-pixel-wide texture with originX 0.5 pivots at x 100. The y pivot is half the
			// height, rounded down by integer division.
			sprite.Origin = new Vector2(sprite.Texture.Width * originX, sprite.Texture.Height / 2);
			return sprite;
		}
	}
}
