using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    // Necessary because bar origin is set to the center and we want to
    // anchor text to the edge of the bar.

    public class PlayerGlowPowerBarLeftEnd
        : GameComponent
    {
        private PlayerGlowPowerBar bar;

        public override void Start()
        {
            bar = SceneManager.GetGameObject(Template.GlowPowerBar).GetComponent<PlayerGlowPowerBar>();
        }

        public override void Update(float time)
        {
            gameObject.Position = new Vector2(bar.GameObject.Position.X - (bar.Width / 2), bar.GameObject.Position.Y);
        }
    }
}
