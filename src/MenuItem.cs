#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles a menu item: a button with a label, a child of the menu controller.
    /// </summary>
    public class MenuItem : GameComponent {
        #region Fields
        MenuItemState state;
        string scene;

        protected Sprite sprite;
        protected Label label;
        protected MenuController menuController;
        #endregion
        #region Properties
        /// <summary>
        /// Gets and sets the state.
        /// </summary>
        public MenuItemState State {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Gets and sets the scene that activating the item loads.
        /// </summary>
        public string Scene {
            get { return scene; }
            set { scene = value; }
        }
        #endregion

        //--------------------------------------------------------------------------

        /// <summary>
        /// Activates the GameComponent and sets default values.
        /// </summary>
        public override void Start() {
            sprite = GetComponent<Sprite>();
            label = gameObject.GetComponentInChildren<Label>();
            menuController = gameObject.Parent.GetComponent<MenuController>();
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Shows the item's state, and lets the active item answer the pad.
        /// </summary>
        /// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            if (state != MenuItemState.Disabled)
                state = menuController.IsActiveMenuItem(this) ? MenuItemState.Active : MenuItemState.Inactive;

            switch (state) {
                case MenuItemState.Active:
                    sprite.Texture = menuController.ActiveTexture;
                    label.Color = menuController.activeColor;
                    break;
                case MenuItemState.Inactive:
                    sprite.Texture = menuController.InactiveTexture;
                    label.Color = menuController.inactiveColor;
                    break;
                default:
                    sprite.Texture = menuController.DisabledTexture;
                    label.Color = menuController.disabledColor;
                    break;
            }
            sprite.Origin = Vector2.Zero;

            if (state == MenuItemState.Active) {
                if (Input.IsGamePadButtonPressed(Buttons.A, Input.MainController)) {
                    AudioManager.Play(menuController.ClickSound);
                    Activate();
                }
                else if (Input.IsGamePadButtonPressed(Buttons.DPadLeft, Input.MainController))
                    CycleSubOptions(false);
                else if (Input.IsGamePadButtonPressed(Buttons.DPadRight, Input.MainController))
                    CycleSubOptions(true);
            }
        }

        /// <summary>
        /// Places the item in the menu.
        /// </summary>
        /// <param name="index">The item's place among the visible items.</param>
        /// <param name="menuController">The menu controller.</param>
        public void CalculatePosition(int index, MenuController menuController) {
            gameObject.Position = new Vector2(0, index * (menuController.ActiveTexture.Height + menuController.ItemSpacing));
        }

        /// <summary>
        /// Activates the menu item: loads its scene.
        /// </summary>
        public virtual void Activate() {
            if (scene != null)
                SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// Cycles the item's sub-options.
        /// </summary>
        /// <param name="forward">True to cycle forward.</param>
        public virtual void CycleSubOptions(bool forward) {
        }
    }
}
