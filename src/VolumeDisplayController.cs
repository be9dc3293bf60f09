/*
 * Draws a speaker icon and a row of ten volume bars at the bottom right of the title-safe area.
 * Each bar is an "off" image with an "on" image stacked at the same spot. The images are built on
 * the first Update, and on every frame after that the "on" images are shown only for bar indices
 * below AudioManager.Volume.
 */
#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the volume display in the menu.
    /// </summary>
    public class VolumeDisplayController : GameComponent {
        #region Fields
        List<GameObject> items;
        /// <summary>
        /// Start sets this from the item count, and the list is created only in the constructor. A
        /// restarted component that already built its bars therefore does not build them again.
        /// </summary>
        bool created;

        MenuController menuController;
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Initializes a new instance of VolumeDisplayController class.
		/// </summary>
        public VolumeDisplayController() {
            items = new List<GameObject>();
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            menuController = SceneManager.GetGameObject(Template.MenuController).GetComponent<MenuController>();
            created = items.Count > 0;
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            if (!created) {
                float remainingWidth = 8f;
                Texture2D image = Engine.Load<Texture2D>(@"textures/main/speaker");
                Texture2D barImage = Engine.Load<Texture2D>(@"textures/main/volume_bar_off");

                // The speaker sits left of the ten bars with an 8-unit gap. With 16-wide bars and
                // a 32-wide speaker, its x is Right minus 160, minus 8, minus 32, which is Right
                // minus 200.
                Templates.CreateStaticImage(new Vector2(Engine.TitleSafeArea.Right - (barImage.Width * 10) - remainingWidth -
                    image.Width ,
                    Engine.TitleSafeArea.Bottom - image.Height),
                    @"textures/main/speaker",
                    DrawOrder.AlphaBlend, HorizontalAlignment.Left, VerticalAlignment.Top, "speaker_image", false);

                remainingWidth += 40f; //texture padding
                for (int i = 0; i < 10; ++i) {
                    // Bar i starts (10 - i) bar widths left of the right edge, so bar 0 is
                    // leftmost and bar 9 ends flush with the edge.
                    Vector2 position = new Vector2(Engine.TitleSafeArea.Right - (10 - i) * barImage.Width,
                    Engine.TitleSafeArea.Bottom - barImage.Height);

                    Templates.CreateStaticImage(position,
                    @"textures/main/volume_bar_off",
                    DrawOrder.AlphaBlend, HorizontalAlignment.Left, VerticalAlignment.Top, "vol_image_off", false);

                    GameObject gameObject =
                        Templates.CreateStaticImage(position,
                        @"textures/main/volume_bar_on",
                        DrawOrder.AlphaBlend, HorizontalAlignment.Left, VerticalAlignment.Top, "vol_image_on", false);

                    // Only the "on" images are kept, so items[i] matches bar i.
                    items.Add(gameObject);


                }
                created = true;
            }

            for (int i = 0; i < 10; ++i) {
                // A volume of 6 shows bars 0 to 5 as on. Bars 6 to 9 show only their "off" image.
                items[i].Visible = i < AudioManager.Volume;
            }
        }



    }
}
