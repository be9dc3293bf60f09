/*
 * Base enemy behaviour: each update checks that the director is running and the enemy is inside
 * the active area, handles death, tests contact with glowbz, and then moves the enemy in a
 * straight line along its direction. Start must run before Update, because it resolves the player,
 * director and glowb list objects that every later step reads. On death the score goes to the
 * director, and the drop helpers roll powerups, collectibles and a starburst according to
 * enemyType. Subclasses reuse CheckGameConstraints and StandardMove to build their own behaviour.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class EnemyGrunt : GameComponent
    {
        public const float DefaultEnemySpeedModifier = 1f;
        public const float SpeedLevelIncrease = .1f;
        public const int DefaultEnemyAttractRadius = 50;
        /// <summary>
        /// Default distance of the trail from the enemy, along the sprite's rotated vertical axis.
        /// </summary>
        public const float TrailOffsetY = 28f;

        protected EnemyType enemyType;
        protected Vector2 direction;
        protected float scoreLoss;
        /// <summary>
        /// The Speed setter assigns both speed and originalSpeed, while direct writes to speed, as
        /// the boss makes, leave originalSpeed unchanged.
        /// </summary>
        protected float speed, originalSpeed, health, maxHealth;
        /// <summary>
        /// A value on a 0 to 100 scale, compared in SpawnStarburst with a roll between 0 and 100.
        /// </summary>
        protected float starburstChance;
        protected uint score;
        protected Timer timer;
        protected SoundEffect dieSound, fireSound, starburstSound;

        protected Sprite sprite;
        protected GameObject trail;
        protected PlayerController playerController;
        protected Trail playerTrail;
        protected GameDirector director;
        protected GlowbList glowbList;

        public EnemyType EnemyType { get { return enemyType; } set { enemyType = value; } }
        public float MaxHealth { get { return maxHealth; } set { maxHealth = value; } }
        public float Health { get { return health; } set { health = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public float Speed { get { return speed; } set { speed = value; originalSpeed = value; } }
        public float StarburstChance { get { return starburstChance; } set { starburstChance = value; } }
        public uint Score { get { return score; } set { score = value; } }

        /// <summary>
        /// Sounds are loaded per instance at construction, and fireSound is left for subclasses to
        /// set.
        /// </summary>
        public EnemyGrunt()
        {
            timer = new Timer(0f);
            dieSound = Engine.Load<SoundEffect>("audio/SoundSnap/explosion");
            starburstSound = Engine.Load<SoundEffect>("audio/IndieSFX/Space Weapons/starburst");
        }

        /// <summary>
        /// Health must be set before Start runs, because maxHealth is copied from it here.
        /// </summary>
        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            trail = gameObject.GetChildGameObject(Template.TrailParticleSystem);
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            playerTrail = SceneManager.GetGameObject(Template.Player).GetComponent<Trail>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            glowbList = SceneManager.GetGameObject(Template.GlowbList).GetComponent<GlowbList>();
            timer.Reset();
            // Adding a quarter turn means a direction of (0,-1) gives rotation 0 and (1,0) gives
            // π/2, so the unrotated sprite art faces negative Y.
            sprite.Rotation = (float)Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2;

            maxHealth = health;
        }

        public override void Update(float time)
        {
            if (!CheckGameConstraints()) return;

            StandardMove(time);
        }

        protected virtual void StandardMove(float time, float offset = TrailOffsetY)
        {
            // Rotates (0, offset) by the sprite angle, so at rotation 0 the trail sits at (0,28)
            // and at π/2 it sits at (-28,0), staying behind the sprite as it turns.
            trail.Position = Vector2.Transform(new Vector2(0f, offset), Matrix.CreateRotationZ(sprite.Rotation));
            // Displacement is direction times speed times elapsed time, so direction (0,1), speed
            // 100 and time 0.016 move the enemy 1.6 units along Y.
            gameObject.Position += (direction * (speed * time));
        }

        /// <summary>
        /// Returns true only when the director is running, the enemy is in the active area and its
        /// health is above zero. A false result tells the caller to skip the rest of its update.
        /// </summary>
        protected bool CheckGameConstraints()
        {
            if (director.State != DirectorState.Running) return false;

            // Leaving the area destroys the enemy before its health is checked, so it yields no
            // score or drops.
            if (!CheckIfOnScreen()) return false;

            if (health <= 0)
            {
                // The score is computed once with any bonus multiplier, and the same value is
                // shown in the floating text.
                uint score = GetScore();
                director.Score += score;
                director.Stats.enemiesKilled++;
                Destroy();
                Templates.CreateFloatingText(gameObject.Position, "+" + score, SceneManager.FontGame, Color.White, HorizontalAlignment.Center, VerticalAlignment.Bottom, 10f);
                Templates.CreateExplosion(gameObject.Position, ExplosionParticleColor.Orange);
                AudioManager.Play(dieSound);
                SpawnHealthEnergyPowerup();
                SpawnPowerup();
                SpawnScoreCollectibles();
                SpawnCreditCollectibles();
                SpawnStarburst();

                // Transports drop two extra powerups of their cargo type on top of the random
                // drops above.
                if (enemyType == EnemyType.HealthTransport || enemyType == EnemyType.EnergyTransport)
                {
                    for (int index = 0; index < 2; index++)
                    {
                        Templates.CreatePowerup(enemyType == EnemyType.HealthTransport ? PowerupType.Health : PowerupType.Energy, gameObject.Position, Core.GetRandomDirection(), 1f, Core.GetPowerupSoundEffect(enemyType == EnemyType.HealthTransport ? PowerupType.Health : PowerupType.Energy));
                    }
                }

                return false;
            }
            else
            {
                CheckForCollisionWithGlowbz();

                return true;
            }
        }

        protected bool CheckIfOnScreen()
        {
            // The int cast truncates toward zero, so a position of (-0.5, 10.9) is tested as (0,
            // 10).
            Point point = new Point((int)gameObject.Position.X, (int)gameObject.Position.Y);

            if (!director.GameObjectActiveArea.Contains(point))
            {
                Destroy();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bosses neither hurt glowbz nor are hurt by them. For other types, a living glowb within
        /// 25 units (a squared distance below 625) has its health set to 0, and only grunts lose 25
        /// health in return. The loop stops at the first hit, so at most one glowb is struck per
        /// update.
        /// </summary>
        private void CheckForCollisionWithGlowbz()
        {
            if (enemyType != EnemyType.Boss)
            {
                for (int index = 0; index < glowbList.Glowbz.Count; index++)
                {
                    GameObject glowbObject = glowbList.Glowbz[index];
                    Glowb glowbController = glowbObject.GetComponent<Glowb>();

                    if (Vector2.DistanceSquared(gameObject.Position, glowbObject.Position) < Math.Pow(25, 2) && glowbController.Health > 0)
                    {
                        if (enemyType == EnemyType.Grunt)
                        {
                            health -= 25;

                            // A grunt killed here explodes and is destroyed directly, without the
                            // scoring and drop path in CheckGameConstraints.
                            if (health <= 0)
                            {
                                Destroy();
                                Templates.CreateExplosion(gameObject.Position, ExplosionParticleColor.Orange);
                                AudioManager.Play(dieSound);
                            }
                        }

                        // The Glowb component reacts to this zero health on its own next update.
                        glowbController.Health = 0;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For example, a base score of 10 with an active multiplier of 3 returns 30.
        /// </summary>
        protected uint GetScore()
        {
            if (playerController.BonusEffect.Active)
            {
                return score * playerController.BonusEffect.BonusMultiplier;
            }
            else
            {
                return score;
            }
        }

        protected void SpawnHealthEnergyPowerup()
        {
            PowerupType? powerupType = GetRandomHealthEnergyPowerupType();
            if (powerupType != null)
            {
                // Launch speed lies between 0.5 and 1.5, because it is 0.5 plus a roll in [0,1).
                Templates.CreatePowerup((PowerupType)powerupType, gameObject.Position, Core.GetRandomDirection(), .5f + (float)Core.Random.NextDouble(), Core.GetPowerupSoundEffect((PowerupType)powerupType));
            }
        }

        /// <summary>
        /// Each ratio is the player's current fraction of its maximum. One roll picks health or
        /// energy in proportion to those ratios, and a second roll grants the chosen type with
        /// probability (1 - ratio) * 0.75; otherwise the method returns null. For example, health
        /// 50/100 and energy 100/100 give 0.5 and 1.0, so health is picked one time in three and
        /// then granted 37.5% of the time, while a pick of energy never grants anything. If both
        /// ratios are 0, energy is granted 75% of the time.
        /// </summary>
        public PowerupType? GetRandomHealthEnergyPowerupType()
        {
            float healthPriority = playerController.Health / playerController.MaxHealth;
            float energyPriority = playerController.Energy / playerController.MaxEnergy;
            float totalPriority = healthPriority + energyPriority;

            if ((Core.Random.NextDouble() * totalPriority) < healthPriority)
            {
                if (Core.Random.NextDouble() < (1f - healthPriority) * .75f)
                {
                    return PowerupType.Health;
                }
            }
            else
            {
                if (Core.Random.NextDouble() < (1f - energyPriority) * .75f)
                {
                    return PowerupType.Energy;
                }
            }

            return null;
        }

        protected void SpawnPowerup()
        {
            PowerupType? powerupType = GetRandomPowerupType();
            if (powerupType != null)
            {
                Templates.CreatePowerup((PowerupType)powerupType, gameObject.Position, Core.GetRandomDirection(), .5f + (float)Core.Random.NextDouble(), Core.GetPowerupSoundEffect((PowerupType)powerupType));
            }
        }

        /// <summary>
        /// One roll in [0,1) per call. Grunt types get a 2% attract drop; transports and harvesters
        /// get 10% damage and 10% speed; raiders get 10% home and 10% bonus; hunters, zappers and
        /// assassins get 10% each of bonus, damage and speed. Bosses and unlisted types get null.
        /// </summary>
        protected PowerupType? GetRandomPowerupType()
        {
            double randomNumber = Core.Random.NextDouble();

            switch (enemyType)
            {
                case EnemyType.Grunt:
                case EnemyType.GruntSentry:
                case EnemyType.GruntCaptain:
                    if (randomNumber > .98)
                    {
                        return PowerupType.Attract;
                    }
                    break;
                case EnemyType.HealthTransport:
                case EnemyType.EnergyTransport:
                case EnemyType.Harvester:
                    if (randomNumber > .9)
                    {
                        return PowerupType.Damage;
                    }
                    else if (randomNumber > .8)
                    {
                        return PowerupType.Speed;
                    }
                    break;
                case EnemyType.Raider:
                    if (randomNumber > .9)
                    {
                        return PowerupType.Home;
                    }
                    else if (randomNumber > .8)
                    {
                        return PowerupType.Bonus;
                    }
                    break;
                case EnemyType.Hunter:
                case EnemyType.Zapper:
                case EnemyType.Assassin:
                    if (randomNumber > .9)
                    {
                        return PowerupType.Bonus;
                    }
                    else if (randomNumber > .8)
                    {
                        return PowerupType.Damage;
                    }
                    else if (randomNumber > .7)
                    {
                        return PowerupType.Speed;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Credits drop on a quarter of deaths, when the roll is above 0.75.
        /// </summary>
        protected void SpawnCreditCollectibles()
        {
            if (Core.Random.NextDouble() > .75)
            {
                int credits = 0;

                switch (enemyType)
                {
                    case EnemyType.Grunt:
                    case EnemyType.GruntSentry:
                        credits = 25;
                        break;
                    case EnemyType.GruntCaptain:
                        credits = 50;
                        break;
                    case EnemyType.HealthTransport:
                    case EnemyType.EnergyTransport:
                        credits = 25;
                        break;
                    case EnemyType.Harvester:
                    case EnemyType.Raider:
                        credits = 100;
                        break;
                    case EnemyType.Hunter:
                    case EnemyType.Zapper:
                    case EnemyType.Assassin:
                        credits = 200;
                        break;
                    case EnemyType.Boss:
                        credits = 1000;
                        break;
                }

                // Types absent from the switch keep credits at 0 and still spawn a collectible of
                // that value.
                Templates.CreateCreditCollectible(gameObject.Position, Core.GetRandomDirection(), 1f, credits);
            }
        }

        /// <summary>
        /// As with credits, a score collectible drops on a quarter of deaths.
        /// </summary>
        protected void SpawnScoreCollectibles()
        {
            if (Core.Random.NextDouble() > .75)
            {
                Templates.CreateScoreCollectible(GetRandomScoreCollectible(), gameObject.Position, Core.GetRandomDirection(), .5f + (float)Core.Random.NextDouble());
            }
        }

        /// <summary>
        /// Cases that break out of the switch fall through to Small. A captain gets Medium 10% of
        /// the time; transports, harvesters and raiders get Large 2%, Medium 23% and Small 75%.
        /// Hunters, zappers and assassins get Mega 0.1%, Huge 0.9%, Large 24%, Medium 42% and Small
        /// 33%.
        /// </summary>
        protected ScoreCollectibleType GetRandomScoreCollectible()
        {
            double randomNumber = Core.Random.NextDouble();

            switch (enemyType)
            {
                case EnemyType.Grunt:
                case EnemyType.GruntSentry:
                    return ScoreCollectibleType.Small;
                case EnemyType.GruntCaptain:
                    if (randomNumber > .9)
                    {
                        return ScoreCollectibleType.Medium;
                    }
                    break;
                case EnemyType.HealthTransport:
                case EnemyType.EnergyTransport:
                case EnemyType.Harvester:
                case EnemyType.Raider:
                    if (randomNumber > .98)
                    {
                        return ScoreCollectibleType.Large;
                    }
                    else if (randomNumber > .75)
                    {
                        return ScoreCollectibleType.Medium;
                    }
                    break;
                case EnemyType.Hunter:
                case EnemyType.Zapper:
                case EnemyType.Assassin:
                    if (randomNumber > .999)
                    {
                        return ScoreCollectibleType.Mega;
                    }
                    else if (randomNumber > .99)
                    {
                        return ScoreCollectibleType.Huge;
                    }
                    else if (randomNumber > .75)
                    {
                        return ScoreCollectibleType.Large;
                    }
                    else if (randomNumber > .33)
                    {
                        return ScoreCollectibleType.Medium;
                    }
                    break;
                case EnemyType.Boss:                  
                    return ScoreCollectibleType.Mega;                    
            }

            return ScoreCollectibleType.Small;
        }

        protected void SpawnStarburst()
        {
            // With starburstChance 20, a starburst appears when the roll lands under 20 out of
            // 100.
            if (Core.RandomBetween(0f, 100f) < starburstChance)
            {
                Templates.CreateStarburst(gameObject.Position);
                AudioManager.Play(starburstSound);
            }
        }
    }
}
