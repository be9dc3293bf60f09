/*
 * Stretches a sprite over the whole screen and tints it white at the configured opacity, once at
 * Start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class ScreenDimmer
        : GameComponent
    {
        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }
        private float opacity;
        Sprite sprite;

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            // A 64-pixel-wide texture on a 1280-wide screen gets an X scale of 20.
            sprite.Scale = new Vector2(Engine.Screen.X / sprite.Texture.Width, Engine.Screen.Y / sprite.Texture.Height);
            sprite.Color = Color.White * opacity;
        }
    }
}
