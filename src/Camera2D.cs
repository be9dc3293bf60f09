/*
 * Component that, when started, looks up the player game object through SceneManager and moves its
 * own game object to the origin; Update changes nothing per frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class Camera2D : GameComponent
    {
        private GameObject player;

        public override void Start()
        {
            player = SceneManager.GetGameObject(Template.Player);
            gameObject.Position = Vector2.Zero;
        }

        public override void Update(float time)
        {

        }
    }
}
