/*
 * Declares the enumerations the game uses to tag objects by kind, to order their drawing, and to
 * name the kinds and states of its parts.
 */
namespace Glowbz
{
	/// <summary>
	/// Tags the kind of each game object. GameDirector finds the player, home and managers by these
	/// values, GlowbList collects objects tagged Glowb, and ResetLevel restarts those tagged
	/// Spawner.
	/// </summary>
	public enum Template
	{
		Camera,
		StorageManager,
		ProfileManager,
		HighScoreManager,
		SplashScreen,
		SplashScreenTitle,
		MenuController,
		MenuItem,
		VolumeDisplay,
		ExitGame,
		Help,
		GameDirector,
		PreGameScreen,
		Player,
		Home,
		EnemyList,
		GlowbList,
		ScoreText,
		GameTimerText,
		GlowPowerText,
		GlowPowerBar,
		GlowPowerBarLeftEnd,
		EnergyBar,
		EnergyBarRightEnd,
		EnergyText,
		HealthBar,
		HealthBarLeftEnd,
		HealthText,
		PauseSign,
		PowerupPurchase,
		Spawner,
		BossWarning,
		LevelCompleteImage,
		CongratulationsImage,
		Text,
		FloatingText,
		StaticImage,
		Background,
		ScreenDimmer,
		Glow,
		Glowb,
		Laser,
		LaserStarBurst,
		Starburst,
		Explosion,
		LaserHitEffect,
		TrailParticleSystem,
		PlayerSpeedParticleSystem,
		RaiderStealBeamParticleSystem,
		Powerup,
		CreditCollectible,
		PowerupIcon,
		PowerupText,
		EnemyGrunt,
		EnemyGruntSentry,
		EnemyCaptain,
		EnemyHealthTransport,
		EnemyEnergyTransport,
		EnemyHarvester,
		EnemyHarvesterWeapon,
		EnemyHunter,
		EnemyRaider,
		EnemyHealthGlow,
		EnemyZapper,
		EnemyZapperWeapon,
		EnemyAssassin,
		EnemyBoss
	}

	/// <summary>
	/// Given to sprites and texts. GameDirector puts its pause, return-to-menu and game-over texts
	/// on ScreenDimmerOverlayText and the congratulations image on ScreenDimmerOverlay.
	/// </summary>
	public enum DrawOrder
	{
		BackgroundNonPremultiplied,
		AlphaBlend,
		Additive,
		TextOverlay,
		Player,
		ScreenDimmer,
		ScreenDimmerOverlay,
		ScreenDimmerOverlayAdditive,
		ScreenDimmerOverlayText
	}

	/// <summary>
	/// GlowbSpawner picks a colour with Random.Next(5), which covers exactly these five values, so
	/// any value added here is never picked unless that call changes too.
	/// </summary>
	public enum GlowType { Red, Orange, Purple, Green, Blue }

	public enum GlowState { Normal, Attract, Chain, Eaten, Home, PlayerUsedHealth, PlayerUsedEnergy }

	public enum EnemyType { Grunt, GruntSentry, GruntCaptain, HealthTransport, EnergyTransport, Harvester, Raider, Zapper, Assassin, Hunter, Boss, SweepingDrone }

	/// <summary>
	/// LevelLoader's purchase panel lists Health through Bonus, and its powerup spawners drop Speed
	/// through Bonus.
	/// </summary>
	public enum PowerupType { Health, Energy, Speed, Damage, Attract, Home, Bonus, Score }

	public enum ScoreCollectibleType { Small, Medium, Large, Huge, Mega }

	public enum LaserType { Orange, Blue, Yellow }

	public enum ExplosionParticleColor { Orange, Red, Blue }

	/// <summary>
	/// ResetLevel sets Starting. UpdateController handles Running for play and pause, ReturnToMenu
	/// while it waits for A or B, and GameOver while it waits for A.
	/// </summary>
	public enum DirectorState { Starting, Running, ReturnToMenu, GameOver }

	public enum RaiderMode { ProceedToTarget, Decelerating, Stealing, Accelerating, HeadingHome }

	public enum MenuItemState { Inactive, Active, Disabled }

	public enum StorageState { Idle, ReadyToSelectStorageDevice, SelectingStorageDevice, ReadyToOpenStorageContainer, OpeningStorageContainer, Ready, Busy }

	public enum StorageStage { Idle, RequestingContainer, WaitingForContainer, Busy, Done }

	public enum HorizontalAlignment { Left, Center, Right }

	public enum VerticalAlignment { Top, Center, Bottom }

	public enum GameType { }

	public enum Difficulty { }
}
