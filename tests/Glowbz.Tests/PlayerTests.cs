/*
 * Plays short game sessions with synthetic pad and keyboard input and checks the player's systems.
 * These cover chains of glow and scoring at home, the trigger keys that spend glows, powerups and
 * their timers, the purchase panel, laser energy and hits, and how the trail places chained glows.
 * Each test starts a game with Play.StartGame and looks up the player and its components through
 * the SceneManager. It creates glowbz, glows, powerups, enemies or lasers through Templates and
 * advances time frame by frame. Sticks builds the pad state that moves the ship with the left
 * stick and fires with the right.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Glowbz.Tests
{
	[Collection("Game")]
	public class PlayerTests
	{
		private readonly GameFixture game;

		public PlayerTests(GameFixture game)
		{
			this.game = game;
		}

		/// <summary>
		/// A pad state with only the two thumbsticks set: both triggers at zero and no buttons
		/// held.
		/// </summary>
		private static GamePadState Sticks(Vector2 left, Vector2 right)
		{
			return new GamePadState(left, right, 0, 0, new Buttons[0]);
		}

		[Fact]
		public void AChainOfGlowFromABurstGlowbScoresAtHomeWithTheBonus()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				PlayerController controller = player.GetComponent<PlayerController>();
				Trail trail = player.GetComponent<Trail>();
				Vector2 home = SceneManager.GetGameObject(Template.Home).Position;
				// A green glowb 150 units to the player's right, in the line of fire when the
				// right stick points along +x.
				GameObject glowb = Templates.CreateGlowb(GlowType.Green, player.Position + new Vector2(150, 0), Vector2.UnitX, 0, 10);

				// Ten frames of firing right and ten idle frames must burst the glowb and count
				// one kill.
				for (int i = 0; i < 10; i++) Play.Frame(Sticks(Vector2.Zero, Vector2.UnitX));
				Play.Frames(10);
				Assert.False(glowb.Active);
				Assert.Equal(1, director.Stats.glowbzKilled);

				// Thirty frames moving right gather glows from the burst. The number caught is 4
				// or 5, so every later check is written in terms of chained.
				for (int i = 0; i < 30; i++) Play.Frame(Sticks(Vector2.UnitX, Vector2.Zero));
				int chained = trail.Chain.Count;
				Assert.InRange(chained, 4, 5);

				// With the bonus on, each glow is worth 100 glow power and 200 points; with 4
				// glows the score is 800.
				controller.BonusEffect.Active = true;
				while (Vector2.Distance(player.Position, home) > 40) Play.Frame(Sticks(Vector2.Normalize(home - player.Position) * new Vector2(1, -1), Vector2.Zero));
				// The loop above steers home with the y component flipped, because pad y points up
				// while screen y points down. The 120 frames after arriving let the chain empty at
				// home.
				Play.Frames(120);
				Assert.Empty(trail.Chain);
				Assert.Equal(100 * chained, director.GlowPower);
				Assert.Equal(200 * chained, director.Score);
				Assert.Equal(chained, director.Stats.glowzCollected);
				// The floating text uses the current culture's N0 format, e.g. "+1,000" for five
				// glows under en-US.
				Assert.NotNull(Play.FindText("+" + (200 * chained).ToString("N0")));
			});
		}

		[Fact]
		public void TheTriggerKeysTurnTheNewestGlowIntoHealthOrEnergy()
		{
			game.Run(() =>
			{
				Play.StartGame();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				PlayerController controller = player.GetComponent<PlayerController>();
				Trail trail = player.GetComponent<Trail>();
				// Two red glows 20 units from the player join the chain in one frame, in the order
				// they were created.
				Glow first = Templates.CreateGlow(GlowType.Red, player.Position + new Vector2(20, 0), Vector2.UnitX, 0).GetComponent<Glow>();
				Glow second = Templates.CreateGlow(GlowType.Red, player.Position + new Vector2(0, 20), Vector2.UnitX, 0).GetComponent<Glow>();
				Play.Frame();
				Assert.Equal(new[] { first, second }, trail.Chain);

				controller.Health = 500;
				// Z spends the newest glow, second, on health while the older one stays chained;
				// from 500, thirty frames later health is 525.
				Play.Press(Keys.Z);
				Assert.Equal(GlowState.PlayerUsedHealth, second.GlowState);
				Assert.Equal(GlowState.Chain, first.GlowState);
				Play.Frames(30);
				Assert.Equal(525, controller.Health);
				Assert.Equal(new[] { first }, trail.Chain);

				controller.Energy = 500;
				// C spends the last glow on energy: 50 from the glow plus 32 frames of
				// regeneration, each worth EnergyRegenerationRate / 60.
				Play.Press(Keys.C);
				Play.Frames(30);
				Assert.Equal(550 + 32 * PlayerController.EnergyRegenerationRate / 60, controller.Energy, 1);
				Assert.Empty(trail.Chain);
			});
		}

		[Fact]
		public void EachPowerupGivesItsEffectAndIconAndASecondPickupRenewsIt()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				// Stops the powerup spawners before the test counts powerup icons and texts.
				Play.StopPowerupSpawners();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				PlayerController controller = player.GetComponent<PlayerController>();
				// Drops a powerup 10 units from the player and runs one frame for the pickup. It
				// returns the icon found by template and lower-case type name, or null when that
				// type has none.
				System.Func<PowerupType, GameObject> pickUp = type =>
				{
					Templates.CreatePowerup(type, player.Position + new Vector2(10, 0), Vector2.UnitX, 0, Core.GetPowerupSoundEffect(type));
					Play.Frame();
					return SceneManager.GetGameObject(Template.PowerupIcon, type.ToString().ToLowerInvariant());
				};

				Assert.NotNull(pickUp(PowerupType.Damage));
				Assert.True(controller.DamageEffect.Active);
				Assert.NotNull(pickUp(PowerupType.Attract));
				Assert.True(controller.AttractEffect.Active);
				Assert.NotNull(pickUp(PowerupType.Home));
				Assert.True(controller.HomeEffect.Active);
				Assert.NotNull(pickUp(PowerupType.Bonus));
				Assert.True(controller.BonusEffect.Active);
				Assert.NotNull(pickUp(PowerupType.Speed));
				Assert.True(controller.SpeedEffect.Active);
				// The five timed powerups give one speed particle system and five powerup texts.
				Assert.Equal(1, Play.Count(Template.PlayerSpeedParticleSystem));
				Assert.Equal(5, Play.Count(Template.PowerupText));

				// Health has no icon and fills health from 100 below MaxHealth up to MaxHealth.
				controller.Health = controller.MaxHealth - 100;
				Assert.Null(pickUp(PowerupType.Health));
				Assert.Equal(controller.MaxHealth, controller.Health);
				controller.Energy = 0;
				// From zero, an energy pickup gives half of MaxEnergy, allowing up to one more for
				// the frame's regeneration.
				pickUp(PowerupType.Energy);
				Assert.InRange(controller.Energy, controller.MaxEnergy * 0.5f, controller.MaxEnergy * 0.5f + 1);
				pickUp(PowerupType.Score);
				// The score pickup is the only source of points here, so the score is exactly 500.
				Assert.Equal(500, director.Score);

				// A second speed pickup renews the effect: twelve seconds after the first it is
				// still active with one speed icon, and it ends within the next five. So it lasts
				// more than six and at most eleven seconds from the last pickup.
				Play.Frames(60 * 6);
				GameObject speedIcon = pickUp(PowerupType.Speed);
				Play.Frames(60 * 6);
				Assert.True(speedIcon.Active);
				Assert.True(controller.SpeedEffect.Active);
				Assert.Single(SceneManager.GameObjects, o => o.Active && o.Name == "speed");
				Play.Frames(60 * 5);
				Assert.False(speedIcon.Active);
				Assert.False(controller.SpeedEffect.Active);
				// The speed particle system goes away with the effect.
				Assert.Equal(0, Play.Count(Template.PlayerSpeedParticleSystem));
			});
		}

		[Fact]
		public void ThePurchasePanelSpendsCreditsAtARisingCost()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				PlayerController controller = Play.Get<PlayerController>(Template.Player);
				GameObject panel = SceneManager.GetGameObject(Template.PowerupPurchase);
				Label cost = panel.GetChildGameObject(Template.Text).GetComponent<Label>();
				Assert.False(panel.Visible);
				// X opens the panel here and closes it again at the end.
				Play.Press(Buttons.X);
				Assert.True(panel.Visible);

				// DPadRight and RightShoulder move the selection to the speed powerup, which the
				// later Y buys.
				Play.Press(Buttons.DPadRight);
				Play.Press(Buttons.RightShoulder);
				// With no credits, Y buys nothing.
				director.Credits = 0;
				Play.Press(Buttons.Y);
				Assert.False(controller.SpeedEffect.Active);

				// The first purchase costs 100 (1000 → 900) and raises the next cost to 150; a
				// second Y leaves the credits at 900.
				director.Credits = 1000;
				Play.Press(Buttons.Y);
				Assert.True(controller.SpeedEffect.Active);
				Assert.Equal(900, director.Credits);
				Assert.Equal("Next Powerup: 150 Credits", cost.Text);
				Play.Press(Buttons.Y);
				Assert.Equal(900, director.Credits);

				// LeftShoulder and DPadLeft move to health. At starting health Y buys nothing;
				// from 100 health it buys 250 for 150 credits (900 → 750), and the next cost
				// becomes 200.
				Play.Press(Buttons.LeftShoulder);
				Play.Press(Buttons.DPadLeft);
				Play.Press(Buttons.Y);
				Assert.Equal(900, director.Credits);
				controller.Health = 100;
				Play.Press(Buttons.Y);
				Assert.Equal(350, controller.Health);
				Assert.Equal(750, director.Credits);
				Assert.Equal("Next Powerup: 200 Credits", cost.Text);

				Play.Press(Buttons.X);
				Assert.False(panel.Visible);
			});
		}

		[Fact]
		public void ALaserCostsEnergyAndNoneFiresWithout()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				PlayerController controller = Play.Get<PlayerController>(Template.Player);
				float energy = 0;
				// Energy is set to 100 before every frame until the first shot. The expected value
				// after the shot is then 100 minus LaserEnergyCost plus one frame of regeneration.
				while (director.Stats.shotsFired == 0)
				{
					controller.Energy = energy = 100;
					Play.Frame(Sticks(Vector2.Zero, Vector2.UnitY));
				}
				Assert.Equal(1, Play.Count(Template.Laser));
				Assert.Equal(energy - PlayerController.LaserEnergyCost + PlayerController.EnergyRegenerationRate / 60, controller.Energy, 3);

				// From zero energy, eight frames of firing add no shot, and the energy regained
				// meanwhile stays within one laser's cost.
				controller.Energy = 0;
				for (int i = 0; i < 8; i++) Play.Frame(Sticks(Vector2.Zero, Vector2.UnitY));
				Assert.Equal(1, director.Stats.shotsFired);
				Assert.InRange(controller.Energy, 0, PlayerController.LaserEnergyCost);
			});
		}

		[Fact]
		public void ALaserHitsOneOfTwoEnemiesInItsWay()
		{
			game.Run(() =>
			{
				GameDirector director = Play.StartGame();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				EnemyGrunt[] enemies = new EnemyGrunt[2];
				// Two grunts at the same point, 30 units straight below where the laser starts.
				for (int i = 0; i < 2; i++) enemies[i] = Templates.CreateEnemy(EnemyType.Grunt, new Vector2(400, 200), Vector2.UnitY, 100, 0, 100, 0, null).GetComponent<EnemyGrunt>();
				Play.Frame();
				Templates.CreateLaser(LaserType.Orange, player, new Vector2(400, 170), Vector2.UnitY, 0, 10);
				Play.Frame();
				// The combined health of 190 and a single counted hit show that only one grunt
				// took the laser.
				Assert.Equal(190, enemies[0].Health + enemies[1].Health);
				Assert.Equal(1, director.Stats.shotsHit);
			});
		}

		[Fact]
		public void TheChainsFirstGlowFollowsTheShipFiveFramesBehindAlsoAsTheTrailWraps()
		{
			game.Run(() =>
			{
				Play.StartGame();
				GameObject player = SceneManager.GetGameObject(Template.Player);
				Trail trail = player.GetComponent<Trail>();
				Glow glow = Templates.CreateGlow(GlowType.Red, player.Position + new Vector2(20, 0), Vector2.UnitX, 0).GetComponent<Glow>();
				Play.Frame();
				Assert.Equal(new[] { glow }, trail.Chain);

				// the trail's points wrap round once in these frames
				Vector2[] positions = new Vector2[100];
				// The player moves 8 units right each frame. From frame
				// DefaultPointsPerItemInChain on, the glow must sit where the player was that many
				// frames earlier: if the constant is 5, at i = 10 it is positions[5], x = 240.
				for (int i = 0; i < positions.Length; i++)
				{
					player.Position = new Vector2(200 + 8 * i, 200);
					Play.Frame();
					positions[i] = player.Position;
					if (i >= Trail.DefaultPointsPerItemInChain) Assert.Equal(positions[i - Trail.DefaultPointsPerItemInChain], trail.GetTrailPosition(glow));
				}
			});
		}
	}
}
