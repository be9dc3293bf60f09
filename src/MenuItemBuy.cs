/*
 * Provides a menu entry that opens the marketplace while the game runs in trial mode. Start looks
 * up the ProfileManager. Update removes the entry from its menu once trial mode ends. Activate
 * either shows the marketplace or opens an asynchronous warning box whose callback closes it.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the buy menu item.
    /// </summary>
    public class MenuItemBuy : MenuItem {
        #region Fields
        ProfileManager profileManager;
        #endregion

        /// <summary>
        /// Activates the GameComponent and sets default value.
        /// </summary>
        public override void Start() {
            base.Start();
            profileManager = SceneManager.GetGameObject(Template.ProfileManager).GetComponent<ProfileManager>();
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Updates the GameComponent.
        /// </summary>
        /// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            // After trial mode ends, the item destroys itself and leaves the controller's list,
            // then the remaining items are repositioned and the selection moves to the first item.
            if (!Guide.IsTrialMode) {
                Destroy();
                menuController.Items.Remove(this);
                menuController.CalculatePositions();
                menuController.ActiveItemIndex = 0;
            }

            base.Update(time);
        }

        /// <summary>
        /// Activates the menu item.
        /// </summary>
        public override void Activate() {
            // Any failed condition, including trial mode being off or a missing profile, gamer or
            // purchase privilege, leads to the warning box.
            if (Guide.IsTrialMode &&
                profileManager != null && profileManager.Profile != null && profileManager.Gamer != null
                && profileManager.Gamer.Privileges.AllowPurchaseContent)
                    Guide.ShowMarketplace((PlayerIndex)Input.MainController);
            else {
                Guide.BeginShowMessageBox("Permission Denied",
                    "Please restart the game with an account that has permission to purchase content.",
                    new string[] { "OK" }, 0, MessageBoxIcon.Warning,
                    PurchaseGameDeniedOKClicked, null);
            }
        }

        /// <summary>
        /// Completes the asynchronous message box started in Activate.
        /// </summary>
        private void PurchaseGameDeniedOKClicked(IAsyncResult ar) {
            Guide.EndShowMessageBox(ar);
        }

    }
}
