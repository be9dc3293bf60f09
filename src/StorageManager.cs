using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace Glowbz
{    
    /// <summary>
    /// State machine advanced once per Update. Callers call RequestStorageContainer, poll
    /// BeginStorageContainerUse until it returns a container, then call EndStorageContainerUse to
    /// go back to Idle.
    /// </summary>
    public class StorageManager : GameComponent
    {
        // Whether the current profile may access storage. Cleared once opening a
        // storage container is refused because the profile lacks the privilege.
        private static bool permissionToAccessStorage = true;

        // An object that represents the storage device
        private StorageDevice device;

        /// <summary>
        /// An object that represents the Storage Container.
        /// </summary>
        private StorageContainer container;

        /// <summary>
        /// An object that represents an asynchronous operation to do storage work.
        /// </summary>
        private IAsyncResult asyncResult;

        /// <summary>
        /// The current state of the storage manager.
        /// </summary>
        private StorageState state;

        public override void Start()
        {
            
        }        

        public override void Update(float time)
        {
            if (state == StorageState.Idle)
                return;

            switch (state)
            {
                case StorageState.ReadyToSelectStorageDevice:
					// A remembered device that is no longer connected is selected again rather
					// than reused.
					if (device == null || device.IsConnected == false)
                    {
                        // The selector is not started while the guide is showing. The state is
                        // left unchanged, so the next Update tries again.
                        if (Guide.IsVisible == false)
                        {
                            // Make sure we aren't in the guide and then go ahead and ask for a device
                            // This is an asynchronous task
                            asyncResult = StorageDevice.BeginShowSelector(Input.MainController,
                                null, null);
                            state = StorageState.SelectingStorageDevice;
                        }
                    }
                    else // We have a device
                        state = StorageState.ReadyToOpenStorageContainer;

                    break;

                case StorageState.SelectingStorageDevice:
                    // See if asynchronous work on getting a storage device is complete
                    if (asyncResult.IsCompleted)
                    {
                        device = StorageDevice.EndShowSelector(asyncResult);
                        state = StorageState.ReadyToOpenStorageContainer;
                    }

                    break;

                case StorageState.ReadyToOpenStorageContainer:
                    if (device != null && device.IsConnected)
                    {
                        // The flag is static, so a refusal affects every instance. Once it is
                        // cleared, the state stays ReadyToOpenStorageContainer and no container is
                        // ever opened.
                        if (permissionToAccessStorage)
                        {
                            try
                            {
                                // Open a storage container for our app
                                // This is an asynchronous task
                                asyncResult = device.BeginOpenContainer(
                                    "Glowbz", null, null);

                                state = StorageState.OpeningStorageContainer;
                            }
                            catch (Microsoft.Xna.Framework.GamerServices.GamerPrivilegeException)
                            {
                                permissionToAccessStorage = false;

                                // Permission to access storage has been denied, throw up a message box that tells the
                                // user about this.
                                Guide.BeginShowMessageBox(
                                    "Permission Denied",
                                    "The current profile does not have permission to write to storage. No game data will be saved.",
                                    new[] { "OK" }, 
                                    0,
                                    MessageBoxIcon.Warning, 
                                    UserAcceptedNoSaving,
                                    null);
                            }
                        }
                    }
                    else // No storage device or device is disconnected
                    {
                        state = StorageState.ReadyToSelectStorageDevice;
                    }

                    break;

                case StorageState.OpeningStorageContainer:
                    // The permission check stops EndOpenContainer from running once a refusal has
                    // cleared the flag.
                    if (asyncResult.IsCompleted && permissionToAccessStorage)
                    {
                        // Get the storage container. If we're playing the game,
                        // this will have what we need
                        container = device.EndOpenContainer(asyncResult);

                        // Only a non-null container moves the state to Ready.
                        if (container != null)
                            state = StorageState.Ready;
                    }
                    break;
            }
        }

        /// <summary>
        /// Completes the message box operation. The chosen button is not used.
        /// </summary>
        void UserAcceptedNoSaving(IAsyncResult ar)
        {
            Guide.EndShowMessageBox(ar);
        }

        public bool RequestStorageContainer()
        {
            // Only one request can be active. This returns false while selection, opening or use
            // is in progress.
            if (state != StorageState.Idle)
                return false;

            state = StorageState.ReadyToSelectStorageDevice;
            return true;
        }

        public StorageContainer BeginStorageContainerUse()
        {
            if (state == StorageState.Ready)
            {
                // If the device was disconnected after Ready, this returns null and the state
                // stays Ready.
                if (container != null && device != null && device.IsConnected)
                {
                    state = StorageState.Busy;

                    // Use this container
                    return container;
                }
            }
            return null;
        }

        public void EndStorageContainerUse()
        {
            if (container != null)
            {
                container.Dispose();
            }

            container = null;
            // Returning to Idle lets the next request start at device selection, which keeps the
            // device if it is still connected.
            state = StorageState.Idle;
        }
    }
}
