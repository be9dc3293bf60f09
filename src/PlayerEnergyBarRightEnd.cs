#region Using Directives
using Microsoft.Xna.Framework;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent places the right end of the player's energy bar.
    /// </summary>
    public class PlayerEnergyBarRightEnd : GameComponent {
        #region Fields
        PlayerEnergyBar bar;
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default value.
		/// </summary>
        public override void Start() {
            bar = SceneManager.GetGameObject(Template.EnergyBar).GetComponent<PlayerEnergyBar>();
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the bar end's position.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            gameObject.Position = new Vector2(bar.GameObject.Position.X + bar.Width, bar.GameObject.Position.Y);
        }

    }
}
