using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

// This file is similar to Laser.cs but serves to be used by the Assassin boss for its special ability
namespace Glowbz
{
    /// <summary>
    /// This projectile only ever damages the player, and its damage is random within a range.
    /// </summary>
    public class LaserStarBurst : GameComponent
    {
        private GameObject owner;
        private int laserType;
        private Vector2 direction;
        private float speed;
        private float damageMin;
        private float damageMax;

        private float laserHitRadius;

        private Sprite sprite;
        private GameObject player;
        private PlayerController playerController;
        private GameDirector director;

        public GameObject Owner { get { return owner; } set { owner = value; } }
        public int LaserType { get { return laserType; } set { laserType = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public float Speed { get { return speed; } set { speed = value; } }
        public float DamageMin { get { return damageMin; } set { damageMin = value; } }
        public float DamageMax { get { return damageMax; } set { damageMax = value; } }

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            player = SceneManager.GetGameObject(Template.Player);
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            // SetTexture needs the sprite fetched above, since it assigns the texture and origin.
            SetTexture();
        }

        public override void Update(float time)
        {
            // Don't update if game is not running
            if (director.State != DirectorState.Running)
                return;

            // Destroy laser if it is outside the active area
            Point point = new Point((int)gameObject.Position.X, (int)gameObject.Position.Y);
            if (director.GameObjectActiveArea.Contains(point) == false)
            {
                Destroy();
                return;
            }

            CheckForCollisions();

            // Move forward
            gameObject.Position += direction * speed * time;
        }

        public void CheckForCollisions()
        {
            // The 64-unit hit radius is used alone and ignores laserHitRadius. It is a hit within
            // 4096 squared units.
            float hitRadius = 64;
            if (Vector2.DistanceSquared(this.gameObject.Position, player.Position) <= System.Math.Pow(hitRadius, 2))
            {
                // Each hit rolls a new value between DamageMin and DamageMax through
                // Core.RandomBetween.
                playerController.Health -= Core.RandomBetween(damageMin , damageMax); // decreases player's health
                Destroy(); // then destroy star burst once collided with the player
                CreateHitSparks(); // project the sparks when the laser collides with the player
            }
        }

        private void CreateHitSparks()
        {
            // The sparks appear half a texture width ahead along the direction. Width / 2 is
            // integer division, so a 33-wide texture gives 16.
            Vector2 positionOffset = direction * (sprite.Texture.Width / 2);
            Templates.CreateLaserHitEffect(gameObject.Position + positionOffset);
        }

        // Set texture
        private void SetTexture()
        {
            // Keep this switch statement in case we have alternative laser colors from the orange laser in Laser.cs
            switch (laserType)
            {
                // Only type 0 sets a texture and radius. Other values keep the sprite's texture
                // and a radius of 0 for the origin.
                case 0:
                    sprite.Texture = Engine.Load<Texture2D>("textures/game/laser_star_burst_blue");
                    laserHitRadius = 8;
                    break;
            }

            SetTextureOrigin();
        }

        // Move origin to fit around the laser better
        private void SetTextureOrigin()
        {
            sprite.Origin = new Vector2(sprite.Texture.Width - laserHitRadius, sprite.Texture.Height / 2);
        }
    }

    // This component is for the star burst after it has been spent/exploded 
    public class Starburst : GameComponent
    {
        private float scale;
        private float alpha;
        private float speed;
        private float damage;
        private bool spent;

        private Sprite sprite;
        private GameDirector director;
        private GameObject player;
        private PlayerController playerController;

       
        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            player = SceneManager.GetGameObject(Template.Player);
            playerController = player.GetComponent<PlayerController>();

            scale = 0f;
            alpha = 1.0f;
            speed = 0.5f;
            damage = 100; // so the player would die in one bomb[Assassin's special ability]
            spent = false;
        }

        public override void Update(float time)
        {
            // Don't update if game is not running
            if (director.State != DirectorState.Running)
            {
                return;
            }

            // Scale grows by 0.5 per time unit, so it goes from 0 to 1 over 2 units.
            scale += speed * time;
           
            float fadeStart = 0.7f;
            if (scale > fadeStart)
            {
                // Alpha falls linearly from 1 to 0 as scale goes from 0.7 to 1. At scale 0.85,
                // alpha is 0.5.
                alpha = 1.0f - (scale - fadeStart) / (1.0f - fadeStart);
            }

            // Destroying before the sprite is updated means a frame with scale 1 or alpha 0 or
            // less is never applied.
            if (scale >= 1.0f)
            {
                Destroy();
                return;
            }

            sprite.Scale = new Vector2(scale);
            sprite.Color = Color.White * alpha;

            if (spent == false)
            {
                // The hit radius is half the texture width times the current scale, so the area
                // grows with the burst.
                if (Vector2.DistanceSquared(player.Position, gameObject.Position) <= System.Math.Pow(sprite.Texture.Width / 2.0f * scale, 2))
                {
                    // Damage drops as the burst grows. A hit at scale 0.2 deals 80, and one near
                    // scale 1 deals almost nothing.
                    playerController.Health -= damage * (1f - scale);
                    // This flag allows at most one hit per burst.
                    spent = true;
                    CreateHitSparks();
                }
            }
        }

        private void CreateHitSparks()
        {
            Templates.CreateLaserHitEffect(player.Position);
        }
    }
}
