using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz {
	public static class Core {
		/// <summary>
		/// The global random for the entire project
		/// </summary>
		private static Random random = new Random();
		public static Random Random {
			get { return random; }
		}

		/// <summary>
		/// The text color used by the game
		/// </summary>
		public static Color TextColor = new Color(255, 255, 64);
		
		/// <summary>
		/// Returns a random float between a min and max value
		/// </summary>
		/// <param name="min">Min value</param>
		/// <param name="max">Max value</param>
		/// <returns>Random float between the min/max values</returns>
		public static float RandomBetween(float min, float max) {
            return min + ((float)random.NextDouble() * (max - min));
		}
		
		/// <summary>
		/// Returns a random angle
		/// </summary>
		/// <returns>Random angle in radians</returns>
		public static double GetRandomAngle() {
			return random.NextDouble() * MathHelper.TwoPi;
		}
		
		/// <summary>
		/// Given an angle, get the direction vector
		/// </summary>
		/// <param name="angle">Angle to convert into a direction vector</param>
		/// <returns>Returns the direction vector components for the given angle</returns>
		public static Vector2 GetDirectionVector(double angle) {
			return new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle));
		}
		
		/// <summary>
		/// Given a random angle, get the corresponding direction vector
		/// </summary>
		/// <returns>Random direction vector</returns>
		public static Vector2 GetRandomDirection() {
			return GetDirectionVector(GetRandomAngle());
		}
		
		/// <summary>
		/// Rotates an angle a certain amount and wraps the result, should use this instead of directly incrementing angles because the value can go out of the range (0, MathHelper.TwoPi)
		/// </summary>
		/// <param name="rotation">Current angle</param>
		/// <param name="angle">Amount to rotate by</param>
		/// <returns>Rotated angle</returns>
		public static float Rotate(float rotation, float angle) {
			return MathHelper.WrapAngle(rotation + angle);
		}

		/// <summary>
		/// Given a GlowType, return the filename for the corresponding glowb's particles
		/// </summary>
		/// <param name="glowType">The type of Glowb to get the filename for</param>
		public static string GetGlowbParticleTextureName(GlowType glowType) {
			string path = null;

			switch(glowType) {
				case GlowType.Red:
					path = "particle_orange";
					break;
				case GlowType.Orange:
					path = "particle_red";
					break;
				case GlowType.Purple:
					path = "particle_purple";
					break;
				case GlowType.Green:
					path = "particle_green";
					break;
				case GlowType.Blue:
					path = "particle_blue";
					break;
			}

			return "textures/glowbz/glowb_" + path;
		}

		/// <summary>
		/// Given a GlowType, return the corresponding Glowb's texture
		/// </summary>
		/// <param name="glowType">The type of Glowb to get the texture for</param>
		public static Texture2D GetGlowbTexture(GlowType glowType) {
			string path = null;

			switch(glowType) {
				case GlowType.Red:
					path = "glowb_orange";
					break;
				case GlowType.Orange:
					path = "glowb_red";
					break;
				case GlowType.Purple:
					path = "glowb_purple";
					break;
				case GlowType.Green:
					path = "glowb_green";
					break;
				case GlowType.Blue:
					path = "glowb_blue";
					break;
			}
			
			return Engine.Load<Texture2D>("textures/glowbz/" + path);
		}
		
		/// <summary>
		/// Given a GlowType, return the glow texture
		/// </summary>
		/// <param name="glowType">Glowb type to get the glow texture for</param>
		/// <returns>Glow texture corresponding to glow type</returns>
		public static Texture2D GetGlowTexture(GlowType glowType) {
			string path = null;

			switch(glowType) {
				case GlowType.Red:
					path = "glow_orange";
					break;
				case GlowType.Orange:
					path = "glow_red";
					break;
				case GlowType.Purple:
					path = "glow_purple";
					break;
				case GlowType.Green:
					path = "glow_green";
					break;
				case GlowType.Blue:
					path = "glow_blue";
					break;
			}
			
			return Engine.Load<Texture2D>("textures/glow/" + path);
		}

		public static bool IsTemplateEnemyType(Template template) {
			switch(template) {
				case Template.EnemyGrunt:
				case Template.EnemyGruntSentry:
				case Template.EnemyCaptain:
				case Template.EnemyHealthTransport:
				case Template.EnemyEnergyTransport:
				case Template.EnemyHarvester:
				case Template.EnemyHunter:
				case Template.EnemyRaider:
				case Template.EnemyZapper:
				case Template.EnemyAssassin:
				case Template.EnemyBoss:
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Given an EnemyType, return the corresponding texture
		/// </summary>
		/// <param name="enemyType">EnemyType to retrieve texture for</param>
		/// <returns>Enemy texture corresponding to enemy type</returns>
		public static Texture2D GetEnemyTexture(EnemyType enemyType) {
			string path = null;

			switch(enemyType) {
				case EnemyType.Grunt:
					path = "grunt";
					break;
				case EnemyType.GruntSentry:
					path = "grunt_sentry";
					break;
				case EnemyType.GruntCaptain:
					path = "grunt_captain";
					break;
				case EnemyType.HealthTransport:
					path = "health_transport";
					break;
				case EnemyType.EnergyTransport:
					path = "energy_transport";
					break;
				case EnemyType.Harvester:
					path = "harvester";
					break;
                case EnemyType.Raider:
					path = "raider";
					break;
                case EnemyType.Zapper:
					path = "zapper";
					break;
                case EnemyType.Assassin:
					path = "assassin";
					break;
				case EnemyType.Hunter:
					path = "hunter";
					break;
				case EnemyType.Boss:
					path = "boss";
					break;
			}
			
			return Engine.Load<Texture2D>("textures/enemies/" + path);
		}

		public static string GetEnemyEngineParticleTextureName(EnemyType enemyType) {
			string path = null;

			switch(enemyType) {
				case EnemyType.Grunt:
				case EnemyType.GruntSentry:
					path = "particle_red_small";
					break;
				case EnemyType.GruntCaptain:
					path = "particle_orange_small";
					break;
				case EnemyType.HealthTransport:
					path = "particle_red_small";
					break;
				case EnemyType.EnergyTransport:
					path = "particle_blue_small";
					break;
				case EnemyType.Harvester:
					path = "particle_yellow_small";
					break;
				case EnemyType.Hunter:
					path = "particle_orange_small";
					break;
				case EnemyType.Raider:
					path = "particle_blue_small";
					break;
    			case EnemyType.Zapper:
					path = "particle_purple_small";
					break;
    			case EnemyType.Assassin:
					path = "particle_red_small";
					break;
				case EnemyType.Boss:
					path = "particle_red_small";
					break;
			}

			return "textures/particles/" + path;
		}

		public static Texture2D GetEnemyEngineParticleTexture(EnemyType enemyType) {
			return Engine.Load<Texture2D>(GetEnemyEngineParticleTextureName(enemyType));
		}

		public static string GetPowerupTextureFilename(PowerupType type) {
			switch(type) {
				case PowerupType.Health: return "textures/powerups/powerup_health";
				case PowerupType.Energy: return "textures/powerups/powerup_energy";
				case PowerupType.Speed: return "textures/powerups/powerup_speed";
				case PowerupType.Damage: return "textures/powerups/powerup_damage";
				case PowerupType.Attract: return "textures/powerups/powerup_attract";
				case PowerupType.Home: return "textures/powerups/powerup_home";
				case PowerupType.Bonus: return "textures/powerups/powerup_bonus";
				case PowerupType.Score: return "textures/powerups/powerup_score";
				default: return null;
			}
		}
		
		/// <summary>
		/// Given a PowerupType, return the corresponding Powerup's texture
		/// </summary>
		/// <param name="type">The type of Powerup to get the texture for</param>
		public static Texture2D GetPowerupTexture(PowerupType type) {
			return Engine.Load<Texture2D>(GetPowerupTextureFilename(type));
		}
		
		/// <summary>
		/// Give a PowerupType, return the corresponding Powerup's icon texture (only speed, damage, attract, home, and bonus powerups have icons)
		/// </summary>
		/// <param name="type">The type of Powerup's icon to get the texture for</param>
		public static Texture2D GetPowerupIconTexture(PowerupType type) {
			switch(type) {
				case PowerupType.Speed: return Engine.Load<Texture2D>("textures/powerups/powerup_speed");
				case PowerupType.Damage: return Engine.Load<Texture2D>("textures/powerups/powerup_damage");
				case PowerupType.Attract: return Engine.Load<Texture2D>("textures/powerups/powerup_attract");
				case PowerupType.Home: return Engine.Load<Texture2D>("textures/powerups/powerup_home");
				case PowerupType.Bonus: return Engine.Load<Texture2D>("textures/powerups/powerup_bonus");
				default: return null;
			}
		}
		
		/// <summary>
		/// Given a PowerupType, return the corresponding Powerup's text texture
		/// </summary>
		/// <param name="powerupType">Power-up type to retrieve the texture for</param>
		/// <returns>Power-up text texture corresponding to the power-up type</returns>
		public static Texture2D GetPowerupTextTexture(PowerupType powerupType) {
			string path = null;
			
			switch(powerupType) {
				case PowerupType.Health:
					path = "health";
					break;
				case PowerupType.Energy:
					path = "energy";
					break;
				case PowerupType.Damage:
					path = "damage";
					break;
				case PowerupType.Speed:
					path = "speed";
					break;
				case PowerupType.Attract:
					path = "attract";
					break;
				case PowerupType.Home:
					path = "home";
					break;
				case PowerupType.Bonus:
					path = "bonus";
					break;
			}
			
			return Engine.Load<Texture2D>("textures/text/" + path);
		}

		public static SoundEffect GetPowerupSoundEffect(PowerupType powerup) {
			switch(powerup) {
				case PowerupType.Health: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/UnlockBright");
				case PowerupType.Energy: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/ReloadMotor");
				case PowerupType.Damage: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/CatchOpen");
				case PowerupType.Attract: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/WeaponSlide");
				case PowerupType.Home: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/WeaponTicks");
				case PowerupType.Speed: return Engine.Load<SoundEffect>("audio/Microsoft/long_whoosh_02");
				case PowerupType.Bonus: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/UpgradeHigh");
				case PowerupType.Score: return Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/BonusThunder");
				default: return null;
			}
		}

		/// <summary>
		/// Given a ScoreCollectibleType, return the corresponding power-up texture
		/// </summary>
		/// <param name="scoreType">Score item type to retrieve texture for</param>
		/// <returns>Score powerup texture</returns>
		public static Texture2D GetScoreCollectibleTexture(ScoreCollectibleType scoreType) {
			string path = null;
			
			switch(scoreType) {
				case ScoreCollectibleType.Small:
					path = "powerup_score_blue";
					break;
				case ScoreCollectibleType.Medium:
					path = "powerup_score_red";
					break;
				case ScoreCollectibleType.Large:
					path = "powerup_score_yellow";
					break;
				case ScoreCollectibleType.Huge:
					path = "powerup_score_green";
					break;
				case ScoreCollectibleType.Mega:
					path = "powerup_score_purple";
					break;
			}
			
			return Engine.Load<Texture2D>("textures/powerups/" + path);
		}

		public static Texture2D GetLaserTexture(LaserType laserType) {
			string path = null;

			switch(laserType) {
				case LaserType.Orange: path = "laser_orange"; break;
				case LaserType.Blue: path = "laser_blue"; break;
				case LaserType.Yellow: path = "laser_yellow"; break;
			}

			return Engine.Load<Texture2D>("textures/game/" + path);
		}
		
		/// <summary>
		/// Given an ExplosionParticleColor, return the path to the particle
		/// </summary>
		/// <param name="color">Desired particle color</param>
		/// <returns>Particle path</returns>
		public static string GetExplosionParticleFilename(ExplosionParticleColor color) {
			string path = null;
			
			switch(color) {
				case ExplosionParticleColor.Orange: path = "textures/particles/particle_orange"; break;
				case ExplosionParticleColor.Red: path = "textures/particles/particle_red"; break;
				case ExplosionParticleColor.Blue: path = "textures/particles/particle_blue"; break;
			}

			return path;
		}

		/// <summary>
		/// Randomly retrieves the path for a song used in the game
		/// </summary>
		private static string[] songs;
		public static string GetRandomSong() {
			if(songs == null) {
				songs = new[] {
					"Velmaro/activated_for_war",
					"Velmaro/ecstasy_of_war",
					"Velmaro/hell_of_a_fight",
					"Velmaro/let_go",
				};
			}

			return "audio/music/" + songs[Random.Next(0, songs.Length)];
		}
	}
}
