#region Using Directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent controls the main menu.
    /// </summary>
    public class MenuController : GameComponent {
        #region Fields

        int itemSpacing;
        HorizontalAlignment hAlign;
        VerticalAlignment vAlign;
        int activeItemIndex;

        List<MenuItem> items;

        public Color activeColor;
        public Color inactiveColor;
        public Color disabledColor;

        Texture2D activeTexture;
        Texture2D inactiveTexture;
        Texture2D disabledTexture;

        SoundEffect clickSound;
        SoundEffect changeSound;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the spacing between menu items.
        /// </summary>
        public int ItemSpacing {
            get { return itemSpacing; }
            set { itemSpacing = value; }
        }

        /// <summary>
        /// Gets and sets the horizontal alignment.
        /// </summary>
        public HorizontalAlignment HAlign {
            get { return hAlign; }
            set { hAlign = value; }
        }

        /// <summary>
        /// Gets and sets the vertical alignment.
        /// </summary>
        public VerticalAlignment VAlign {
            get { return vAlign; }
            set { vAlign = value; }
        }

        /// <summary>
        /// Gets and sets the list of items.
        /// </summary>
        public List<MenuItem> Items {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Gets and sets the active texture.
        /// </summary>
        public Texture2D ActiveTexture {
            get { return activeTexture; }
            set { activeTexture = value; }
        }

        /// <summary>
        /// Gets and sets the inactive texture.
        /// </summary>
        public Texture2D InactiveTexture {
            get { return inactiveTexture; }
            set { inactiveTexture = value; }
        }

        /// <summary>
        /// Gets and sets the disabled texture.
        /// </summary>
        public Texture2D DisabledTexture {
            get { return disabledTexture; }
            set { disabledTexture = value; }
        }

        /// <summary>
        /// Gets and sets the click sound.
        /// </summary>
        public SoundEffect ClickSound {
            get { return clickSound; }
            set { clickSound = value; }
        }

        /// <summary>
        /// Gets and sets the change sound.
        /// </summary>
        public SoundEffect ChangeSound {
            get { return changeSound; }
            set { changeSound = value; }
        }

        /// <summary>
        /// Gets and sets the active item.
        /// </summary>
        public int ActiveItemIndex {
            get { return activeItemIndex; }
            set { activeItemIndex = value; }
        }
        #endregion

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Initializes a new instance of the MenuController class.
		/// </summary>
        public MenuController() {
            items = new List<MenuItem>();
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Activates the GameComponent and sets default values.
		/// </summary>
        public override void Start() {
            activeTexture = Engine.Load<Texture2D>(@"textures/menu/button_active");
            inactiveTexture = Engine.Load<Texture2D>(@"textures/menu/button_inactive");
            disabledTexture = Engine.Load<Texture2D>(@"textures/menu/button_disabled");

            clickSound = Engine.Load<SoundEffect>(@"audio/microsoft/menu_click");
            changeSound = Engine.Load<SoundEffect>(@"audio/microsoft/menu_item_change");

            activeColor = Color.White;
            inactiveColor = Color.Orange;
            disabledColor = Color.DarkGray;

            Input.GamepadDeadZoneCircular = false;

            // Only children using the menu item template count toward the stack height used for
            // alignment.
            int count = 0;
            foreach (GameObject child in gameObject.GameObjects) {
                if (child.Template == Template.MenuItem)
                    ++count;
            }


            Vector2 position = gameObject.Position;

            // Alignment shifts the menu origin by the button texture size. Left keeps the position
            // as it is.
            switch (hAlign) {
                    case HorizontalAlignment.Center:
                        position.X -= (activeTexture.Width / 2);
                        break;
                    case HorizontalAlignment.Right:
                        position.X -= activeTexture.Width;
                        break;
            }

            switch (vAlign) {
                    case VerticalAlignment.Center:
                        // This is integer arithmetic. A 64-high texture, spacing 16 and 3 items
                        // give (80 * 3) / 2 = 120, and an odd total loses half a pixel.
                        position.Y -= ((activeTexture.Height + itemSpacing) * count) / 2;
                        break;
                    case VerticalAlignment.Bottom:
                        // Bottom lifts the whole stack so its lower edge sits at the original
                        // position.
                        position.Y -= ((activeTexture.Height + itemSpacing) * count);
                        break;
            }

            // Start moves the object itself, so each call to Start shifts it again by the same
            // amount.
            gameObject.Position = position;
            activeItemIndex = 0;

            CalculatePositions();
        }

        //--------------------------------------------------------------------------
		
		/// <summary>
		/// Updates the GameComponent.
		/// </summary>
		/// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            // Down wins when both are pressed in the same frame.
            if (Input.IsGamePadButtonPressed(Buttons.DPadDown, Input.MainController))
                IncrementActiveItemIndex();
            else if (Input.IsGamePadButtonPressed(Buttons.DPadUp, Input.MainController))
                DecrementActiveItemIndex();
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// Adds a menu item.
        /// </summary>
        /// <param name="menuItemGameObject">The menu item game object.</param>
        public void AddMenuItem(GameObject menuItemGameObject) {
            // Items are indexed in the order they are added. That order drives selection and
            // IsActiveMenuItem.
            gameObject.AddGameObject(menuItemGameObject);
            SceneManager.AddGameObject(menuItemGameObject);
            items.Add(menuItemGameObject.GetComponent<MenuItem>());
        }
        //--------------------------------------------------------------------------

        /// <summary>
        /// Calculates the positions of the menu items.
        /// </summary>
        public void CalculatePositions() {
            // Only visible items get a slot, so hidden items leave no gap. The index passed is the
            // visible position, not the position in items.
            int visibleCount = 0;
            foreach (MenuItem item in items) {
                if (item.GameObject.Visible) {
                    item.CalculatePosition(visibleCount, this);
                    ++visibleCount;
                }
            }
        }
        
        /// <summary>
        /// Checks for active menu item.
        /// </summary>
        /// <param name="menuItem">Menu item.</param>
        /// <returns>True if the item is active.</returns>
        public bool IsActiveMenuItem(MenuItem menuItem) {
            // The index counts hidden items too. An item that is not in the list gets -1 from
            // IndexOf.
            return (items.IndexOf(menuItem) == activeItemIndex);
        }

        /// <summary>
        /// Increments the active item.
        /// </summary>
        private void IncrementActiveItemIndex() {
            // Wraps from the last item to the first and skips Disabled items. The list must hold
            // at least one item that is not Disabled: an empty list throws on indexing, and an
            // all-disabled list never leaves the loop.
            do {
                ++activeItemIndex;
                if (activeItemIndex > items.Count - 1) {
                    activeItemIndex = 0;
                }
            } while (items[activeItemIndex].State == MenuItemState.Disabled);
        }

        /// <summary>
        /// Decrements the active item.
        /// </summary>
        private void DecrementActiveItemIndex() {
            // Same as the increment, but wraps from the first item to the last.
            do {
                --activeItemIndex;
                if (activeItemIndex < 0) {
                    activeItemIndex = items.Count - 1;
                }
            } while (items[activeItemIndex].State == MenuItemState.Disabled);
        }

    }
}
