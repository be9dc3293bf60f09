/*
 * A drifting glowb that moves in a straight line while the director is running, is destroyed when
 * it leaves the director's active area, and bursts into several glows once its health reaches
 * zero. Non-boss enemies set its Health to 0 on contact, and the next Update then plays the
 * explosion and sound, spawns the glows and updates the stats.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class Glowb : GameComponent
    {
        private GlowType glowType;
        private Vector2 direction;
        private float speed, health;
        private int level;
        private SoundEffect dieSound;
        private GlowSpawner glowSpawner;
        private GameDirector director;
        private bool destroyed;

        public GlowType GlowType { get { return glowType; } set { glowType = value; } }
        public int Level { get { return level; } set { level = value; } }
        public Vector2 Direction { get { return direction; } set { direction = value; } }
        public float Speed { get { return speed; } set { speed = value; } }
        public float Health { get { return health; } set { health = value; } }

        public override void Start()
        {
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            glowSpawner = GetComponent<GlowSpawner>();
            GetComponent<Sprite>().Texture = Core.GetGlowbTexture(glowType);
            dieSound = Engine.Load<SoundEffect>("audio/SoundSnap/explosion");
            destroyed = false;
        }

        public override void Update(float time)
        {
            if (director.State != DirectorState.Running) return;

            // Unlike the enemy check, this position is rounded, so (-0.4, 10.6) is tested as (0,
            // 11).
            Point point = new Point((int)Math.Round(gameObject.Position.X), (int)Math.Round(gameObject.Position.Y));

            if (!director.GameObjectActiveArea.Contains(point))
            {
                Destroy();
                return;
            }

            if (health <= 0)
            {
                Templates.CreateExplosion(gameObject.Position, ExplosionParticleColor.Red);
                AudioManager.Play(dieSound);

                // The bound is re-rolled at each test: indices 0 to 3 always pass and index 4
                // passes half the time, which gives 4 or 5 glows.
                for (int index = 0; index < 5 + (Core.Random.Next(2) - 1); index++)
                {
                    GameObject go = glowSpawner.SpawnSingle(glowType, false);
                    go.Position = gameObject.Position;

                    // Speed is 60 plus a value in [-10, 10), so it lies between 50 and 70.
                    float glowSpeed = 60f + ((((float)Core.Random.NextDouble() * 2f) - 1f) * 10f);

                    go.GetComponent<Glow>().Speed = glowSpeed;
                    director.Stats.glowzSpawned += 1;
                }
                
                Destroy();
                destroyed = true;
                director.Stats.glowbzKilled += 1;
            }

            gameObject.Position += (direction * (speed * time));
        }
    }
}
