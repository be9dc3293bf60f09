/*
 * Drifts a credit pickup on each update. Once the player comes within 40 units, it adds its
 * credits to the game director's total, shows a floating "+N" text, plays a sound and destroys
 * itself. Start must run before Update, because it looks up the player and director objects that
 * Update reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class CreditCollectible
        : GameComponent
    {
        public int Credits
        {
            get { return credits; }
            set { credits = value; }
        }
        private int credits;

        public Vector2 Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        private Vector2 direction;

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        private float speed;

        public SoundEffect CollectSound
        {
            get { return pickupSound; }
            set { pickupSound = value; }
        }

        private float alpha;
        private SoundEffect pickupSound;
        private Sprite sprite;
        private GameObject player;
        private PlayerController playerController;
        private GameDirector director;

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            player = SceneManager.GetGameObject(Template.Player);
            playerController = player.GetComponent<PlayerController>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            // A sound assigned through CollectSound before Start is kept; only a null one is
            // replaced by the default pickup sound.
            if (pickupSound == null)
                pickupSound = Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/OpenTriad");
        }

        public override void Update(float time)
        {
            float distance = Vector2.DistanceSquared(player.Position, gameObject.Position);

            // Compares the squared distance against 40 squared (1600), which avoids a square root.
            // A player 30 units away gives 900 and collects.
            if (distance < Math.Pow(40, 2))
            {
                director.Credits += credits;
                Templates.CreateFloatingText(gameObject.Position, "+" + credits, SceneManager.FontGame, Color.Yellow, HorizontalAlignment.Center, VerticalAlignment.Bottom, 10f);
                AudioManager.Play(pickupSound);
                Destroy();
            }
            else
            {
                // Movement is direction times speed per update, not scaled by the elapsed time.
                gameObject.Position = gameObject.Position + direction * speed;
            }
        }
    }
}
