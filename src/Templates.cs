/*
 * Builds each kind of game object the game uses and adds it to the scene. Most Create methods
 * first ask SceneManager for a cached object of the template and Build a new one, with its
 * components and children, only when none comes back. Children are attached only on that build,
 * because a cached object already carries them. The per-call values are then written to the
 * components either way, and Add sets the position and adds the object to the scene. CreatePlayer,
 * CreatePowerupPurchasePanel, CreateMenuItem and Create build new objects on every call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	/// <summary>
	/// Builds the game objects: a cached object of the template is taken before a new one is built, and what is made is added to the scene
	/// </summary>
	public static class Templates
	{
		private static Texture2D Texture(string name)
		{
			return Engine.Load<Texture2D>(name);
		}

		/// <summary>
		/// Position is set before the object joins the scene, and the same object is returned so
		/// that calls can chain.
		/// </summary>
		private static GameObject Add(GameObject gameObject, Vector2 position)
		{
			gameObject.Position = position;
			SceneManager.AddGameObject(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Makes a new object of the template and attaches the components in the order given; it
		/// does not touch the scene.
		/// </summary>
		private static GameObject Build(Template template, params GameComponent[] components)
		{
			GameObject gameObject = new GameObject(template);
			foreach(GameComponent component in components)
				gameObject.AddComponent(component);
			return gameObject;
		}

		/// <summary>
		/// Builds a game object of the scene from its components
		/// </summary>
		public static GameObject Create(Template template, Vector2 position, params GameComponent[] components)
		{
			return Add(Build(template, components), position);
		}

		public static GameObject CreatePlayer(Vector2 position)
		{
			// PlayerController.Start fetches the Sprite and Trail with GetComponent, so all three
			// must share this object.
			GameObject player = Build(Template.Player, new Sprite(Texture("textures/game/player"), DrawOrder.Player), new PlayerController(), new Trail());
			player.AddGameObject(Build(Template.TrailParticleSystem, new PlayerTrailParticleSystem("textures/particles/particle_blue_small")));
			return Add(player, position);
		}

		public static GameObject CreatePowerupPurchasePanel(Vector2 position, PowerupType[] powerups)
		{
			GameObject panel = Build(Template.PowerupPurchase, new PowerupPurchaseController { Powerups = powerups });
			for(int i = 0; i < powerups.Length; i++)
			{
				GameObject icon = Build(Template.StaticImage, new Sprite(Core.GetPowerupTexture(powerups[i]), DrawOrder.AlphaBlend));
				// Icons are 32 apart, starting half the row's width left of the panel, e.g. three
				// powerups sit at x = -48, -16 and 16.
				icon.Position = new Vector2(-(powerups.Length * 32) / 2 + i * 32, 0);
				panel.AddGameObject(icon);
			}
			GameObject selector = Build(Template.StaticImage, new Sprite(Texture("textures/game/selector"), DrawOrder.Additive));
			selector.Name = "selector";
			panel.AddGameObject(selector);
			GameObject cost = Build(Template.Text, new Label { Font = SceneManager.FontGame, HorizontalAlignment = HorizontalAlignment.Center });
			// The cost label sits 24 below the panel's position.
			cost.Position = new Vector2(0, 24);
			panel.AddGameObject(cost);
			Add(panel, position);
			// The panel joins the scene hidden.
			panel.Hide();
			return panel;
		}

		public static GameObject CreateText(DrawOrder drawOrder, SpriteFont font, Vector2 position, string text, Color color, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, string name = null, bool shadowEnabled = false, GameObject parent = null, bool persistent = false)
		{
			GameObject gameObject = SceneManager.GetCachedGameObject(Template.Text) ?? Build(Template.Text, new Label());
			Label label = gameObject.GetComponent<Label>();
			label.DrawOrder = drawOrder;
			label.Font = font;
			label.Text = text;
			label.Color = color;
			label.HorizontalAlignment = horizontalAlignment;
			label.VerticalAlignment = verticalAlignment;
			label.ShadowEnabled = shadowEnabled;
			// Name and persistence are overwritten even with their defaults, so a reused object
			// loses its old name.
			gameObject.Name = name;
			gameObject.Persistent = persistent;
			// With a parent, the position becomes an offset from that parent, because drawing adds
			// the parents' offsets.
			if(parent != null) parent.AddGameObject(gameObject);
			return Add(gameObject, position);
		}

		public static GameObject CreateFloatingText(Vector2 position, string text, SpriteFont font, Color color, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, float speed, SoundEffect sound = null)
		{
			// Label and FloatingText share one object, and the text settings go to the
			// FloatingText component.
			GameObject gameObject = SceneManager.GetCachedGameObject(Template.FloatingText) ?? Build(Template.FloatingText, new Label(), new FloatingText());
			FloatingText floatingText = gameObject.GetComponent<FloatingText>();
			floatingText.Text = text;
			floatingText.Font = font;
			floatingText.Color = color;
			floatingText.HorizontalAlignment = horizontalAlignment;
			floatingText.VerticalAlignment = verticalAlignment;
			floatingText.Speed = speed;
			// The sound plays once, at creation; null skips it.
			if(sound != null) AudioManager.Play(sound);
			return Add(gameObject, position);
		}

		public static GameObject CreateStaticImage(Vector2 position, string texture, DrawOrder drawOrder, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, string name, bool persistent)
		{
			GameObject gameObject = SceneManager.GetCachedGameObject(Template.StaticImage) ?? Build(Template.StaticImage, new Sprite(null, drawOrder));
			Sprite sprite = gameObject.GetComponent<Sprite>();
			sprite.DrawOrder = drawOrder;
			sprite.Texture = Texture(texture);
			// Replaces the centered origin that the Texture setter just made, so it must come
			// after it. With integer alignment value a the origin is size * a / 2, e.g. a 64-pixel
			// width gives 0 for a = 0 and 32 for a = 1.
			sprite.Origin = new Vector2(sprite.Texture.Width * (int)horizontalAlignment / 2, sprite.Texture.Height * (int)verticalAlignment / 2);
			gameObject.Name = name;
			gameObject.Persistent = persistent;
			return Add(gameObject, position);
		}

		public static GameObject CreateBackground(string texture)
		{
			// Placed at the screen center, and assigning Texture centers the origin on it.
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.Background) ?? Build(Template.Background, new Sprite(null, DrawOrder.BackgroundNonPremultiplied)), Engine.ScreenCenter);
			gameObject.GetComponent<Sprite>().Texture = Texture(texture);
			return gameObject;
		}

		public static GameObject CreateScreenDimmer(float opacity)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.ScreenDimmer) ?? Build(Template.ScreenDimmer, new Sprite(Texture("textures/game/dimmer"), DrawOrder.ScreenDimmer), new ScreenDimmer()), Vector2.Zero);
			// A zero origin puts the texture's top-left corner at the screen's corner, replacing
			// the centered origin from the Sprite constructor.
			gameObject.GetComponent<Sprite>().Origin = Vector2.Zero;
			gameObject.GetComponent<ScreenDimmer>().Opacity = opacity;
			return gameObject;
		}

		public static GameObject CreateCenterZoomFadeImage(string texture)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.LevelCompleteImage) ?? Build(Template.LevelCompleteImage, new Sprite(null, DrawOrder.ScreenDimmerOverlay), new CenterZoomFadeImage()), Engine.ScreenCenter);
			gameObject.GetComponent<Sprite>().Texture = Texture(texture);
			return gameObject;
		}

		public static GameObject CreatePreGameScreen()
		{
			return Add(SceneManager.GetCachedGameObject(Template.PreGameScreen) ?? Build(Template.PreGameScreen, new PreGameScreen()), Vector2.Zero);
		}

		public static GameObject CreateBossWarning(int warning)
		{
			GameObject gameObject = SceneManager.GetCachedGameObject(Template.BossWarning);
			// Remembers whether the object is new, so the text child is made only once.
			bool created = gameObject == null;
			if(created) gameObject = Build(Template.BossWarning, new BossWarning());
			gameObject.GetComponent<BossWarning>().Warning = warning;
			// Centered horizontally, 100 below the top of the title-safe area.
			Add(gameObject, new Vector2(Engine.ScreenCenter.X, Engine.TitleSafeArea.Top + 100));
			// An empty, transparent, shadowed label named "text", at zero offset under the
			// warning, so it sits at the warning's position.
			if(created) CreateText(DrawOrder.TextOverlay, SceneManager.FontMenu, Vector2.Zero, "", Color.Transparent, HorizontalAlignment.Center, VerticalAlignment.Center, "text", true, gameObject);
			return gameObject;
		}

		public static GameObject CreateMenuItem(string text, MenuItem menuItem)
		{
			Sprite sprite = new Sprite(Texture("textures/menu/button_inactive"), DrawOrder.AlphaBlend);
			// A top-left origin, so the label placed at half the texture size lands on the
			// button's center.
			sprite.Origin = Vector2.Zero;
			GameObject gameObject = Build(Template.MenuItem, sprite, menuItem);
			GameObject label = Build(Template.Text, new Label { Font = SceneManager.FontMenu, Text = text, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center });
			label.Position = new Vector2(sprite.Texture.Width / 2, sprite.Texture.Height / 2);
			gameObject.AddGameObject(label);
			return gameObject; // MenuController.AddMenuItem adds it to the scene
		}

		public static GameObject CreateGlow(GlowType glowType, Vector2 position, Vector2 direction, float speed)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.Glow) ?? Build(Template.Glow, new Sprite(null, DrawOrder.Additive), new Glow()), position);
			gameObject.GetComponent<Sprite>().Texture = Core.GetGlowTexture(glowType);
			Glow glow = gameObject.GetComponent<Glow>();
			glow.GlowType = glowType;
			glow.Direction = direction;
			glow.Speed = speed;
			return gameObject;
		}

		public static GameObject CreateGlowb(GlowType glowType, Vector2 position, Vector2 direction, float speed, float health)
		{
			GameObject gameObject = SceneManager.GetCachedGameObject(Template.Glowb);
			if(gameObject == null)
			{
				// A new glowb also gets a spawner and a child particle system; a reused one keeps
				// its own.
				gameObject = Build(Template.Glowb, new Sprite(null, DrawOrder.Additive), new Glowb(), new GlowSpawner());
				gameObject.AddGameObject(Build(Template.TrailParticleSystem, new GlowbParticleSystem()));
			}
			Glowb glowb = gameObject.GetComponent<Glowb>();
			glowb.GlowType = glowType;
			glowb.Direction = direction;
			glowb.Speed = speed;
			glowb.Health = health;
			// The child particle system takes the same glow type as the glowb.
			gameObject.GetComponentInChildren<GlowbParticleSystem>().GlowType = glowType;
			return Add(gameObject, position);
		}

		public static GameObject CreateLaser(LaserType laserType, GameObject owner, Vector2 position, Vector2 direction, float speed, float damage)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.Laser) ?? Build(Template.Laser, new Sprite(null, DrawOrder.Additive), new Laser()), position);
			gameObject.GetComponent<Sprite>().Texture = Core.GetLaserTexture(laserType);
			Laser laser = gameObject.GetComponent<Laser>();
			laser.LaserType = laserType;
			// Keeps the firing object; PlayerController passes its own game object.
			laser.Owner = owner;
			laser.Direction = direction;
			laser.Speed = speed;
			laser.Damage = damage;
			return gameObject;
		}

		/// <summary>
		/// The spent burst, and a ring of shots flying out from it
		/// </summary>
		public static GameObject CreateStarburst(Vector2 position)
		{
			// Twelve shots, each a twelfth of a turn apart, e.g. shot 3 gets 2π·3/12 = π/2.
			const int shots = 12;
			for(int i = 0; i < shots; i++)
			{
				// Each shot is taken from the cache or built on its own.
				GameObject shot = Add(SceneManager.GetCachedGameObject(Template.LaserStarBurst) ?? Build(Template.LaserStarBurst, new Sprite(null, DrawOrder.Additive), new LaserStarBurst()), position);
				LaserStarBurst laser = shot.GetComponent<LaserStarBurst>();
				laser.Direction = Core.GetDirectionVector(MathHelper.TwoPi * i / shots);
				laser.Speed = 200.0f;
				laser.DamageMin = 10.0f;
				laser.DamageMax = 30.0f;
				// The sprite turns to match its flight angle.
				shot.GetComponent<Sprite>().Rotation = MathHelper.TwoPi * i / shots;
			}
			// Only the burst object is returned, not the shots.
			return Add(SceneManager.GetCachedGameObject(Template.Starburst) ?? Build(Template.Starburst, new Sprite(Texture("textures/game/starburst"), DrawOrder.Additive), new Starburst()), position);
		}

		public static GameObject CreateExplosion(Vector2 position, ExplosionParticleColor color)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.Explosion) ?? Build(Template.Explosion, new ExplosionParticleSystem()), position);
			gameObject.GetComponent<ExplosionParticleSystem>().Color = color;
			return gameObject;
		}

		public static GameObject CreateLaserHitEffect(Vector2 position)
		{
			return Add(SceneManager.GetCachedGameObject(Template.LaserHitEffect) ?? Build(Template.LaserHitEffect, new HitEffectParticleSystem()), position);
		}

		public static GameObject CreatePlayerSpeedParticleSystem()
		{
			// Starts at the player's position, so a Player object must exist. PlayerController
			// then moves it while the speed effect lasts and destroys it when the effect ends.
			return Add(SceneManager.GetCachedGameObject(Template.PlayerSpeedParticleSystem) ?? Build(Template.PlayerSpeedParticleSystem, new PlayerTrailParticleSystem("textures/particles/particle_orange_small")), SceneManager.GetGameObject(Template.Player).Position);
		}

		public static GameObject CreatePowerup(PowerupType powerupType, Vector2 position, Vector2 direction, float speed, SoundEffect sound)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.Powerup) ?? Build(Template.Powerup, new Sprite(null, DrawOrder.AlphaBlend), new Powerup()), position);
			gameObject.GetComponent<Sprite>().Texture = Core.GetPowerupTexture(powerupType);
			Powerup powerup = gameObject.GetComponent<Powerup>();
			powerup.PowerupType = powerupType;
			powerup.Direction = direction;
			powerup.Speed = speed;
			powerup.Sound = sound;
			return gameObject;
		}

		public static GameObject CreateScoreCollectible(ScoreCollectibleType scoreType, Vector2 position, Vector2 direction, float speed)
		{
			// Goes through CreatePowerup as PowerupType.Score with that type's sound, then swaps
			// in the texture for the score type.
			GameObject gameObject = CreatePowerup(PowerupType.Score, position, direction, speed, Core.GetPowerupSoundEffect(PowerupType.Score));
			gameObject.GetComponent<Sprite>().Texture = Core.GetScoreCollectibleTexture(scoreType);
			return gameObject;
		}

		public static GameObject CreateCreditCollectible(Vector2 position, Vector2 direction, float speed, int credits)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.CreditCollectible) ?? Build(Template.CreditCollectible, new Sprite(Texture("textures/powerups/credit"), DrawOrder.AlphaBlend), new CreditCollectible()), position);
			CreditCollectible collectible = gameObject.GetComponent<CreditCollectible>();
			collectible.Direction = direction;
			collectible.Speed = speed;
			collectible.Credits = credits;
			return gameObject;
		}

		public static GameObject CreatePowerupIcon(PowerupType powerupType, float duration)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.PowerupIcon) ?? Build(Template.PowerupIcon, new Sprite(null, DrawOrder.AlphaBlend), new PowerupIconController()), Vector2.Zero);
			// Named after the powerup type in lower case, e.g. PowerupType.Score gives "score".
			gameObject.Name = powerupType.ToString().ToLowerInvariant();
			gameObject.GetComponent<Sprite>().Texture = Core.GetPowerupIconTexture(powerupType);
			PowerupIconController icon = gameObject.GetComponent<PowerupIconController>();
			icon.PowerupType = powerupType;
			icon.Duration = duration;
			return gameObject;
		}

		public static GameObject CreatePowerupText(PowerupType powerupType, Vector2 position)
		{
			GameObject gameObject = Add(SceneManager.GetCachedGameObject(Template.PowerupText) ?? Build(Template.PowerupText, new Sprite(null, DrawOrder.AlphaBlend), new PowerupText()), position);
			gameObject.GetComponent<Sprite>().Texture = Core.GetPowerupTextTexture(powerupType);
			gameObject.GetComponent<PowerupText>().PowerupType = powerupType;
			return gameObject;
		}

		public static GameObject CreateEnemy(EnemyType enemyType, Vector2 position, Vector2 direction, int health, float speed, uint score, float starburstChance, string engineParticle)
		{
			// The template name is "Enemy" plus the type name, except that GruntCaptain maps to
			// EnemyCaptain, e.g. Raider gives Template.EnemyRaider. A type with no matching
			// Template member makes Enum.Parse throw.
			Template template = (Template)Enum.Parse(typeof(Template), "Enemy" + (enemyType == EnemyType.GruntCaptain ? "Captain" : enemyType.ToString()));
			GameObject gameObject = SceneManager.GetCachedGameObject(template);
			if(gameObject == null)
			{
				gameObject = Build(template, new Sprite(null, DrawOrder.AlphaBlend), CreateEnemyComponent(enemyType));
				// The engine trail child is built with no particle name; the name is set below on
				// every call.
				gameObject.AddGameObject(Build(Template.TrailParticleSystem, new PlayerTrailParticleSystem(null)));
				if(enemyType == EnemyType.Harvester) gameObject.AddGameObject(CreateEnemyPart(Template.EnemyHarvesterWeapon, "textures/enemies/harvester_weapon"));
				if(enemyType == EnemyType.Zapper) gameObject.AddGameObject(CreateEnemyPart(Template.EnemyZapperWeapon, "textures/enemies/zapper_weapon"));
				// Raiders also carry a health glow part and the steal beam that pulls particles
				// from the home object.
				if(enemyType == EnemyType.Raider)
				{
					gameObject.AddGameObject(CreateEnemyPart(Template.EnemyHealthGlow, "textures/enemies/raider_glow"));
					gameObject.AddGameObject(Build(Template.RaiderStealBeamParticleSystem, new RaiderStealBeamParticleSystem()));
				}
			}
			gameObject.GetComponent<Sprite>().Texture = Core.GetEnemyTexture(enemyType);
			// Falls back to the type's default engine particle when none is passed.
			gameObject.GetComponentInChildren<PlayerTrailParticleSystem>().ParticleName = engineParticle ?? Core.GetEnemyEngineParticleTextureName(enemyType);

			int level = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>().Level;
			// CreateEnemyComponent returns an EnemyGrunt or a subclass, and the zapper cast below
			// succeeds only when this component is an EnemyZapper.
			EnemyGrunt enemy = gameObject.GetComponent<EnemyGrunt>();
			enemy.EnemyType = enemyType;
			enemy.Direction = direction;
			enemy.Health = health;
			// Speed grows linearly with level: level 1 keeps the given speed, and level 3
			// multiplies it by 1 + 2 × SpeedLevelIncrease.
			enemy.Speed = speed * (1.0f + EnemyGrunt.SpeedLevelIncrease * (level - 1));
			enemy.Score = score;
			enemy.StarburstChance = starburstChance;

			EnemyZapper zapper = enemy as EnemyZapper;
			if(zapper != null)
			{
				// Zappers are reset to full energy and fixed weapon values on each spawn.
				zapper.Energy = 100.0f;
				zapper.MaxEnergy = 100.0f;
				zapper.EnergyRegenerationRate = 20.0f;
				zapper.WeaponRange = 250.0f;
				zapper.DrainRate = 100.0f;
				zapper.WeaponEnergyCost = 50.0f;
			}
			return Add(gameObject, position);
		}

		private static EnemyGrunt CreateEnemyComponent(EnemyType enemyType)
		{
			// Any type not listed here gets a plain EnemyGrunt.
			switch(enemyType)
			{
				case EnemyType.GruntCaptain: return new EnemyCaptain();
				case EnemyType.Harvester: return new EnemyHarvester();
				case EnemyType.Raider: return new EnemyRaider();
				case EnemyType.Zapper: return new EnemyZapper();
				case EnemyType.Assassin: return new EnemyAssassin();
				case EnemyType.Hunter: return new EnemyHunter();
				case EnemyType.Boss: return new EnemyBoss();
				default: return new EnemyGrunt();
			}
		}

		private static GameObject CreateEnemyPart(Template template, string texture)
		{
			Sprite sprite = new Sprite(Texture(texture), DrawOrder.Additive);
			// Weapon parts pivot at the middle of their left edge, so they extend from the anchor
			// along their x axis. The health glow keeps the centered origin from the Texture
			// setter.
			if(template != Template.EnemyHealthGlow) sprite.Origin = new Vector2(0, sprite.Texture.Height / 2);
			return Build(template, sprite);
		}
	}
}
