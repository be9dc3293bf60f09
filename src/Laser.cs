/*
 * Moves a projectile along its direction on each running frame and destroys it when it leaves the
 * director's active area or hits something. Start caches the sprite, the player, the controllers
 * and the director, sets the hit radius, turns the sprite to face the direction and pushes the
 * object forward from its spawn point. How collisions are checked depends on the owner: a
 * player-owned laser scans the active scene objects and damages the first enemy or Glowb in range,
 * while any other owner tests only the player. Owner, direction, speed, damage and type must be
 * set before Start runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class Laser : GameComponent
    {
        private LaserType laserType;
        private GameObject owner;
        private Vector2 direction;
        private float speed;
        private float damage;

        /// <summary>
        /// This is the radius of the laser's own collision circle, chosen from the type in Start.
        /// It is also used for the texture origin and for the spawn offset.
        /// </summary>
        private float laserHitRadius;

        private SoundEffect hitSound;
        /// <summary>
        /// A single sound instance is reused for every hit this laser plays.
        /// </summary>
        private SoundEffectInstance hitSoundInstance;

        private Sprite sprite;
        private GameObject player;
        private PlayerController playerController;
        private EnemyList enemyList;
        private GameDirector director;

        public LaserType LaserType { get { return laserType; } set { laserType = value; } }
        public GameObject Owner { get { return owner; } set { owner = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public float Speed { get { return speed; } set { speed = value; } }
        public float Damage { get { return damage; } set { damage = value; } }

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            player = SceneManager.GetGameObject(Template.Player);
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            enemyList = SceneManager.GetGameObject(Template.EnemyList).GetComponent<EnemyList>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            SetHitRadius();

            // Atan2 turns the direction into a rotation in radians, so (0, 1) gives pi/2.
            sprite.Rotation = (float)System.Math.Atan2(direction.Y, direction.X);

            SetTextureOrigin();

            // The sound is loaded only if this component has none yet, so running Start again
            // keeps the existing instance.
            if(hitSound == null)
            {
                hitSound = Engine.Load<SoundEffect>("audio/IndieSFX/Gunfire/hit_sparks");
                hitSoundInstance = hitSound.CreateInstance();
            }

            // This moves the spawn point forward by twice the hit radius: with radius 16 and
            // direction (1, 0) the laser starts 32 units to the right.
            gameObject.Position += direction * laserHitRadius * 2;
        }

        public override void Update(float time)
        {
            // Don't update if game is not running
            if (director.State != DirectorState.Running)
                return;

            // Destroy laser if it is outside the active area
            Point point = new Point((int)gameObject.Position.X, (int)gameObject.Position.Y);
            // The position is truncated to whole numbers because Rectangle.Contains takes a Point.
            if (director.GameObjectActiveArea.Contains(point) == false)
            {
                Destroy();
                return;
            }

            // Collisions are tested before the move, so a hit uses the position reached on the
            // previous frame.
            CheckForCollisions();

            // Move forward
            gameObject.Position += direction * speed * time;
        }

        public void CheckForCollisions()
        {
            float hitRadius;

            // The owner is compared with the player object by reference.
            if(owner == player)
            {
                for(int i = 0; i < SceneManager.GameObjects.Count; ++i)
                {
                    // Every target uses radius 24, so a hit needs the two centres within 16 + 24 =
                    // 40. The test compares squared distances (1600) and avoids a square root.
                    hitRadius = 24;
                    GameObject gameObject = SceneManager.GameObjects[i];

                    // Inactive objects are skipped and can't absorb the laser.
                    if (gameObject.Active == false) continue;

                    if (Vector2.DistanceSquared(this.gameObject.Position, gameObject.Position) <= System.Math.Pow(laserHitRadius + hitRadius, 2))
                    {
                        // Any enemy template is damaged through its EnemyGrunt component.
                        if (Core.IsTemplateEnemyType(gameObject.Template) == true)
                        {
                            var enemyGrunt = gameObject.GetComponent<EnemyGrunt>();
                            enemyGrunt.Health -= GetDamage();
         
                            // The hit sound plays only when the enemy survives, so a killing hit
                            // is silent here.
                            if(enemyGrunt.Health > 0)
                            {
                                AudioManager.Play(hitSoundInstance);
                            }

                            director.Stats.shotsHit++;

                            Destroy();
                            CreateHitSparks();
                            // Returning here means a laser damages at most one object, the first
                            // one in range in list order.
                            return;
                        }
                        else if (gameObject.Template == Template.Glowb)
                        {
                            var glowb = gameObject.GetComponent<Glowb>();
                            glowb.Health -= GetDamage();

                            director.Stats.shotsHit++;

                            Destroy();
                            CreateHitSparks();
                            return;
                        }
                    }
                }
            }
            else
            {
                hitRadius = 24;
                // Lasers from any other owner test only the player and deal their raw damage with
                // no modifier. The hit sound always plays.
                if (Vector2.DistanceSquared(this.gameObject.Position, player.Position) <= System.Math.Pow(laserHitRadius + hitRadius, 2))
                {
                    playerController.Health -= damage;
                    AudioManager.Play(hitSoundInstance);
                    Destroy();
                    CreateHitSparks();
                }
            }
        }

        // Get damage
        private float GetDamage()
        {
            // The player's modifier applies only while its effect is active and the owner's
            // template is Player. For example, damage 10 with an active modifier of 2 gives 20,
            // and 10 otherwise.
            float damageModifier = playerController.DamageEffect.Active ? playerController.DamageEffect.DamageModifier : 1;
            return damage * (owner.Template == Template.Player ? damageModifier : 1);
        }

        // Create hit sparks
        private void CreateHitSparks()
        {
            Templates.CreateLaserHitEffect(gameObject.Position);
        }

        // Set hit radius
        private void SetHitRadius()
        {
            // All three listed types give 16. A type not listed leaves the radius at its default
            // of 0.
            switch (laserType)
            {
                case LaserType.Orange:
                    laserHitRadius = 16;
                    break;
                case LaserType.Blue:
                    laserHitRadius = 16;
                    break;
                case LaserType.Yellow:
                    laserHitRadius = 16;
                    break;
            }
        }

        // Move origin to fit around the laser better
        private void SetTextureOrigin()
        {
            // The origin sits at mid-height and one radius back from the texture's right end. A
            // 64x8 texture gives (48, 4), so the sprite rotates around a point near its leading
            // tip.
            sprite.Origin = new Vector2(sprite.Texture.Width - laserHitRadius, sprite.Texture.Height / 2);
        }
    }
}
