/*
 * Sizes a horizontal bar sprite to show the director's glow power as a share of its target, up to
 * a full width of 200 pixels. Start locates the sprite, the player and the director, and places
 * the bar at bottom center inside the title-safe margin. Update recomputes the fill every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class PlayerGlowPowerBar
        : GameComponent
    {
        public float Width
        {
            // Current on-screen width in pixels, which PlayerGlowPowerBarLeftEnd reads to place
            // its anchor.
            get { return maxWidth * scale; }
        }

        public float MaxWidth
        {
            get { return maxWidth; }
            set { maxWidth = value; }
        }
        private float maxWidth;

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        private float scale;
        private float scaleFactor;

        Sprite sprite;
        PlayerController playerController;
        GameDirector director;

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            
            gameObject.Position = new Vector2(Engine.ScreenCenter.X, Engine.Screen.Y - Engine.TitleSafeArea.Y);
            maxWidth = 200.0f;
            // Converts the 200 pixel target into a texture scale; for example, a 50 pixel texture
            // gives 4.
            scaleFactor = maxWidth / sprite.Texture.Width;
        }

        public override void Update(float time)
        {
            // GlowPower 30 of a target of 60 gives 0.5, which is an x scale of 2 with that
            // texture, or 100 pixels; values above the target are clamped to a full bar.
            scale = director.GlowPower / director.GlowPowerTarget;

            if (scale > 1)
                scale = 1;

            sprite.Scale = new Vector2(scale * scaleFactor, 1);
        }
    }
}
