#region Using Directives
using Microsoft.Xna.Framework;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the player health bar.
    /// </summary>
    public class PlayerHealthBar : GameComponent {
        #region Fields

        float maxWidth;
        float scale;
        float scaleFactor;

        Sprite sprite;

        PlayerController playerController;
        GameDirector director;
        #endregion
        #region Properties
        /// <summary>
        /// Gets the width of the bar.
        /// </summary>
        public float Width {
            get { return maxWidth * scale; }
        }

        /// <summary>
        /// Gets the maximum width of the bar.
        /// </summary>
        public float MaxWidth {
            get { return maxWidth; }
            set { maxWidth = value; }
        }

        /// <summary>
        /// Gets and sets the scale of the bar.
        /// </summary>
        public float Scale {
            get { return scale; }
            set { scale = value; }
        }
        #endregion

        //--------------------------------------------------------------------------
        
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            sprite = this.GetComponent<Sprite>();

            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();

            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            float offsetX = 150.0f;
            float offsetY = 10.0f;
            gameObject.Position = new Vector2(Engine.ScreenCenter.X - offsetX,
                Engine.TitleSafeArea.Y + offsetY);

            maxWidth = 150f;
            scaleFactor = maxWidth / sprite.Texture.Width;
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            scale = playerController.Health / playerController.MaxHealth;

            sprite.Scale = new Vector2(
                scale * scaleFactor,
                1.0f);
        }

    }
}
