/*
 * Tests of the enemy types, each run on the game's thread through the shared fixture. A test
 * starts a game with Play.StartGame, brings in an enemy either through the level's own spawner or
 * straight from Templates, steps frames at a sixtieth of a second and then checks health, energy,
 * glow power, score, lasers and loot. SpawnNow and KeepAlive are the helpers that most tests
 * share: one hurries a spawner, the other keeps the player from dying during long runs.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Glowbz.Tests
{
	/// <summary>
	/// Puts the class in the collection that shares one GameFixture, and so one Engine, with the
	/// other game tests; with parallelization off, they run one after another on the same scene.
	/// </summary>
	[Collection("Game")]
	public class EnemyTests
	{
		private readonly GameFixture game;

		public EnemyTests(GameFixture game)
		{
			this.game = game;
		}

		/// <summary>
		/// Has the level's spawner of the type spawn one now
		/// </summary>
		private static T SpawnNow<T>(EnemyType enemyType) where T : EnemyGrunt
		{
			// Takes the first spawner whose EnemyType matches, which throws if the level has none;
			// clearing its delay and calling Start again makes it spawn without waiting.
			EnemyGruntSpawner spawner = SceneManager.GameObjects.Where(o => o.Template == Template.Spawner).Select(o => o.GetComponent<EnemyGruntSpawner>()).First(s => s != null && s.EnemyType == enemyType);
			spawner.InitialDelay = 0;
			spawner.Start();
			// Gives the spawn up to 90 frames, a second and a half, and returns null if no active
			// enemy of that type has appeared by then.
			for (int i = 0; i < 90; i++)
			{
				Play.Frame();
				T enemy = SceneManager.GameObjects.Where(o => o.Active).Select(o => o.GetComponent<T>()).FirstOrDefault(e => e != null && e.EnemyType == enemyType);
				if (enemy != null) return enemy;
			}
			return null;
		}

		private static void KeepAlive(int frames)
		{
			PlayerController player = Play.Get<PlayerController>(Template.Player);
			for (int i = 0; i < frames; i++)
			{
				// Health is refilled before each frame, so enemies can't end the game during a
				// long run such as the raider's twenty seconds.
				player.Health = player.MaxHealth;
				Play.Frame();
			}
		}

		[Fact]
		public void ARaiderStopsNearHomeStealsGlowPowerAndTurnsBack()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				// Starting at 600, after twenty seconds the raider has taken between 250 and 251
				// glow power.
				director.GlowPower = 600;
				// no home powerup may come by to send glow home meanwhile
				Play.StopPowerupSpawners();
				EnemyRaider raider = SpawnNow<EnemyRaider>(EnemyType.Raider);
				Vector2 home = SceneManager.GetGameObject(Template.Home).Position;

				KeepAlive(60 * 20);
				Assert.InRange(director.GlowPower, 600 - 251, 600 - 250);
				// A positive dot product of its direction with the vector from home to the raider
				// means it is now moving away from home.
				Assert.True(Vector2.Dot(raider.Direction, raider.GameObject.Position - home) > 0);
				Assert.Equal(255, raider.GameObject.GetChildGameObject(Template.EnemyHealthGlow).GetComponent<Sprite>().Color.A);

				// the glow is found by its template, also below a part that holds a sprite of its own
				GameObject part = new GameObject(Template.StaticImage), glow = new GameObject(Template.EnemyHealthGlow), top = new GameObject(Template.EnemyRaider);
				part.AddComponent(new Sprite(null, DrawOrder.Additive));
				glow.AddComponent(new Sprite(null, DrawOrder.Additive));
				top.AddGameObject(part);
				part.AddGameObject(glow);
				// The glow sits below a part with a sprite of its own, so the match must come from
				// the template and not from the first sprite found.
				Assert.Same(glow.GetComponent<Sprite>(), top.GetComponentInChildren<Sprite>(Template.EnemyHealthGlow));
			});
		}

		[Fact]
		public void AZapperDrainsThePlayerOnlyWithinItsRange()
		{
			game.Run(() =>
			{
				Play.StartGame();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				PlayerController controller = player.GetComponent<PlayerController>();
				EnemyZapper zapper = SpawnNow<EnemyZapper>(EnemyType.Zapper);
				// With speed 0 the zapper stays put, so the player's offsets below are measured
				// from a fixed point.
				zapper.Speed = 0;
				GameObject weapon = zapper.GameObject.GetChildGameObject(Template.EnemyZapperWeapon);

				// Twenty units past the weapon range, a second goes by without any drain and with
				// the weapon hidden.
				player.Position = zapper.GameObject.Position + new Vector2(zapper.WeaponRange + 20, 0);
				Play.Frames(60);
				Assert.Equal(controller.MaxHealth, controller.Health);
				Assert.False(weapon.Visible);

				player.Position = zapper.GameObject.Position + new Vector2(zapper.WeaponRange - 20, 0);
				float energy = controller.Energy = 500;
				Play.Frames(60);
				Assert.True(weapon.Visible);
				// Over one second in range health falls by half the drain rate, while energy falls
				// by the full rate less one second of regeneration.
				Assert.Equal(controller.MaxHealth - zapper.DrainRate / 2, controller.Health, 0);
				Assert.Equal(energy - zapper.DrainRate + PlayerController.EnergyRegenerationRate, controller.Energy, 0);

				// Past 1.2 times the range plus 10 the zapper lets go; one frame is allowed for
				// that before health is read.
				player.Position = zapper.GameObject.Position + new Vector2(zapper.WeaponRange * 1.2f + 10, 0);
				Play.Frame();
				float health = controller.Health;
				Play.Frames(30);
				Assert.Equal(health, controller.Health);
				Assert.False(weapon.Visible);
			});
		}

		[Fact]
		public void AHarvesterZapsAGlowbInItsRange()
		{
			game.Run(() =>
			{
				Play.StartGame();
				EnemyHarvester harvester = SpawnNow<EnemyHarvester>(EnemyType.Harvester);
				harvester.Energy = harvester.MaxEnergy;
				// The glowb is placed 20 units inside the harvester's range, straight below it.
				GameObject glowb = Templates.CreateGlowb(GlowType.Blue, harvester.GameObject.Position + new Vector2(0, harvester.WeaponRange - 20), Vector2.UnitX, 0, 20);
				Play.Frame();
				Assert.Equal(0, glowb.GetComponent<Glowb>().Health);
				Assert.True(harvester.GameObject.GetChildGameObject(Template.EnemyHarvesterWeapon).Visible);
				// A single zap spends the harvester's energy down to about zero.
				Assert.Equal(0, harvester.Energy, 1);
				Play.Frame();
				// The glowb's object goes inactive a frame after its health reaches zero.
				Assert.False(glowb.Active);
			});
		}

		[Fact]
		public void AnAssassinFiresBurstsOfItsShotCountAndItsLasersHurtThePlayer()
		{
			game.Run(() =>
			{
				Play.StartGame();
				PlayerController player = Play.Get<PlayerController>(Template.Player);
				EnemyAssassin assassin = SpawnNow<EnemyAssassin>(EnemyType.Assassin);
				assassin.Speed = 0;
				int shots = 0;
				List<Laser> flying = new List<Laser>();
				bool hurt = false;
				// Runs nine seconds, counting each laser of the assassin's that wasn't there the
				// frame before; one burst must be complete by six seconds and a second by nine.
				for (int frame = 0; frame < 60 * 9; frame++)
				{
					float health = player.Health;
					Play.Frame();
					// Any frame in which health drops counts as the lasers hurting the player.
					hurt |= player.Health < health;
					List<Laser> now = SceneManager.GameObjects.Where(o => o.Active && o.Template == Template.Laser).Select(o => o.GetComponent<Laser>()).Where(l => l.Owner == assassin.GameObject).ToList();
					shots += now.Count(l => !flying.Contains(l));
					flying = now;
					if (frame == 60 * 6) Assert.Equal(assassin.ShotCount, shots);
				}
				Assert.Equal(2 * assassin.ShotCount, shots);
				Assert.True(hurt);
			});
		}

		[Fact]
		public void TheBossComesOnceALevel()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				EnemyBossSpawner spawner = SceneManager.GameObjects.Select(o => o.GetComponent<EnemyBossSpawner>()).First(s => s != null);
				// A one-second delay with the player kept alive for five seconds lets exactly one
				// boss appear; its laser damage is set to 40 so its shots can be told apart.
				spawner.InitialDelay = 1;
				spawner.LaserDamage = 40;
				spawner.Start();
				KeepAlive(60 * 5);
				Assert.Equal(1, Play.Count(Template.EnemyBoss));
				EnemyBoss boss = Play.Get<EnemyBoss>(Template.EnemyBoss);
				boss.Energy = boss.MaxEnergy;
				Play.Frame();
				Assert.Contains(SceneManager.GameObjects, o => o.Active && o.Template == Template.Laser && o.GetComponent<Laser>().Owner == boss.GameObject && o.GetComponent<Laser>().Damage == 40);

				// Filling glow power to the target ends level 1; after the level-complete frames
				// and a press of A the game is on level 2.
				director.GlowPower = director.GlowPowerTarget;
				KeepAlive(200);
				Play.Frames(40);
				Play.Press(Buttons.A);
				Assert.Equal(2, director.Level);
				KeepAlive(60 * 5);
				// Two bosses exist after five seconds of level 2, and still only two ten seconds
				// later, so each level brings exactly one.
				Assert.Equal(2, Play.Count(Template.EnemyBoss));
				KeepAlive(60 * 10);
				Assert.Equal(2, Play.Count(Template.EnemyBoss));
			});
		}

		[Fact]
		public void AStarburstHurtsTheShipOnlyOnceItsGrowingRingReachesIt()
		{
			game.Run(() =>
			{
				Play.StartGame();
				PlayerController player = Play.Get<PlayerController>(Template.Player);
				// three of its shots hit the ship in the first half second
				Templates.CreateStarburst(player.GameObject.Position + new Vector2(96, 0));
				// The 36 frames let the early shots land before the reference health is taken.
				Play.Frames(36);
				float health = player.Health;
				Play.Frames(48);
				// Between 0.6 and 1.4 seconds nothing hurts the ship; by 1.6 seconds the ring has
				// reached it and taken 20 to 25 health.
				Assert.Equal(health, player.Health);
				Play.Frames(12);
				Assert.InRange(health - player.Health, 20, 25);
			});
		}

		[Fact]
		public void AShotDownEnemyScoresUnderTheBonusAndDropsItsLoot()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				// The bonus is on, so the scores checked below are the ones earned under it.
				Play.Get<PlayerController>(Template.Player).BonusEffect.Active = true;
				List<EnemyGrunt> enemies = new List<EnemyGrunt>();
				for (int i = 0; i < 40; i++)
				{
					enemies.Add(Templates.CreateEnemy(EnemyType.Grunt, new Vector2(150 + i * 5, 150), Vector2.UnitY, 10, 0, 100, 0, null).GetComponent<EnemyGrunt>());
				}
				enemies.Add(Templates.CreateEnemy(EnemyType.HealthTransport, new Vector2(1000, 150), Vector2.UnitY, 10, 0, 200, 0, null).GetComponent<EnemyGrunt>());
				Play.Frame();
				foreach (EnemyGrunt enemy in enemies) enemy.Health = 0;
				Play.Frame();

				Assert.All(enemies, enemy => Assert.False(enemy.GameObject.Active));
				// The sum works out as 200 for each of the 40 grunts and 400 for the transport,
				// matching the +200 and +400 texts shown.
				Assert.Equal(40 * 200 + 400, director.Score);
				Assert.Equal(41, director.Stats.enemiesKilled);
				Assert.NotNull(Play.FindText("+200"));
				Assert.NotNull(Play.FindText("+400"));
				Assert.True(Play.Count(Template.Explosion) >= 41);
				Assert.True(Play.Count(Template.CreditCollectible) > 0);
				List<Powerup> powerups = SceneManager.GameObjects.Where(o => o.Active && o.Template == Template.Powerup).Select(o => o.GetComponent<Powerup>()).ToList();
				Assert.Contains(powerups, p => p.PowerupType == PowerupType.Score);
				// The transport drops at least two health powerups at the place where it died,
				// within 5 units.
				Assert.True(powerups.Count(p => p.PowerupType == PowerupType.Health && Vector2.Distance(p.GameObject.Position, new Vector2(1000, 150)) < 5) >= 2);
			});
		}
	}
}
