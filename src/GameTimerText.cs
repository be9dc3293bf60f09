#region Using Directives
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the game timer text.
    /// </summary>
    public class GameTimerText : GameComponent {
        #region Fields
        Label label;
        GameDirector director;
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            label = this.GetComponent<Label>();

            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            gameObject.Position = new Vector2(Engine.ScreenCenter.X, Engine.TitleSafeArea.Top);
        }

        //--------------------------------------------------------------------------

        /// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            float t = director.Timer;

            label.Text = String.Format("{0}:{1:D2}", (int) (t / 60), (int)(t % 60));

            if (t <= 10.0f)
                label.Color = Color.Red;
            else if (t <= 30.0f)
                label.Color = Color.Orange;
            else if (t <= 60.0f)
                label.Color = Color.Yellow;
            else
                label.Color = Color.Lime;
        }

    }
}
