#region Using Directives
using System;
using Microsoft.Xna.Framework;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles a hunter enemy.
    /// </summary>
    public class EnemyHunter : EnemyGrunt {
        #region Fields
        GameObject player;
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            base.Start();
            player = SceneManager.GetGameObject(Template.Player);
        }

        //--------------------------------------------------------------------------

		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            if (!CheckGameConstraints())
                return;

            direction = player.Position - gameObject.Position;
            direction.Normalize();

            Vector2 position = player.Position - gameObject.Position;
            sprite.Rotation = (float)Math.Atan2(position.Y, position.X) + MathHelper.ToRadians(90.0f);

            StandardMove(time, 24.0f);
        }

    }
}
