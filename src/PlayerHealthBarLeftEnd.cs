using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    // Necessary because bar origin is set to the center and we want to
    // anchor health text to the edge of the bar.

    public class PlayerHealthBarLeftEnd
        : GameComponent
    {
        private PlayerHealthBar bar;

        public override void Start()
        {
            bar = SceneManager.GetGameObject(Template.HealthBar).GetComponent<PlayerHealthBar>();
        }

        public override void Update(float time)
        {
            gameObject.Position = new Vector2(bar.GameObject.Position.X - bar.Width, bar.GameObject.Position.Y);
        }
    }
}
