/*
 * Loads and saves the main controller's player profile as an XML file named after the gamertag,
 * through a staged state machine that advances one step per Update. A request sets the mode and
 * moves the stage to RequestingContainer. The StorageManager is then asked for a container and
 * polled until it hands one over, the Busy stage loads or saves, and Done releases the container
 * and returns to Idle. The sign-in and sign-out handlers, SaveProfile and LoadProfile start this
 * sequence. While Idle with no gamer and no profile, Update polls for a signed-in gamer on the
 * main controller and loads that gamer's profile.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Glowbz
{
    public class ProfileManager : GameComponent
    {
        /// <summary>
        /// The mode selects what the Busy stage does with the container.
        /// </summary>
        private StorageMode mode;
        private StorageStage stage;

        private string filename;

        private SignedInGamer gamer = null;
        /// <summary>
        /// This holds the gamer whose profile must still be saved after a sign-out or a gamer
        /// switch. SaveProfileData prefers this gamertag over the current gamer, then clears both
        /// this field and the profile.
        /// </summary>
        private SignedInGamer signingOutGamer = null;
        private PlayerProfile profile = null;
        private XmlSerializer xml;
        private StorageContainer container;

        private StorageManager storageManager;

        public SignedInGamer Gamer { get { return gamer; } }
        public PlayerProfile Profile { get { return profile; } }

        public ProfileManager()
            : base()
        {
            xml = new XmlSerializer(typeof(PlayerProfile));
            // These are static events, so the instance receives sign-ins and sign-outs for every
            // player index and filters by controller itself.
            SignedInGamer.SignedIn += new System.EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new System.EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
        }

        public override void Start()
        {
            storageManager = SceneManager.GetGameObject(Template.StorageManager).GetComponent<StorageManager>();
        }

        public override void Update(float time)
        {
            // Check which stage we're in
            switch (stage)
            {
                case StorageStage.Idle:
                    if(gamer == null && profile == null)
                    {
                        // This looks up the gamer signed in on the main controller. A null result
                        // keeps the stage Idle, and the lookup is retried next frame.
                        gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Input.MainController];
                        if (gamer != null)
                        {
                            mode = StorageMode.Load;
                            stage = StorageStage.RequestingContainer;
                        }
                    }
                    break;
                case StorageStage.RequestingContainer:
                    // If the storage manager doesn't accept the request, the stage stays here and
                    // asks again next Update.
                    if (storageManager.RequestStorageContainer() == false)
                        break;

                    stage = StorageStage.WaitingForContainer;
                    break;
                case StorageStage.WaitingForContainer:
                    // The container is polled each frame until the storage manager returns one.
                    container = storageManager.BeginStorageContainerUse();
                    if (container == null)
                        break;

                    stage = StorageStage.Busy;
                    break;
                case StorageStage.Busy:
                    if(mode == StorageMode.Load)
                    {
                        // A missing or unreadable file leaves the profile null, so a fresh profile
                        // is built from the gamertag.
                        LoadProfileData(container);
                        if (profile == null)
                            profile = new PlayerProfile(gamer.Gamertag);

                        stage = StorageStage.Done;
                    }
                    else if (mode == StorageMode.Save)
                    {
                        SaveProfileData(container);
                        stage = StorageStage.Done;
                    }
                    else if (mode == StorageMode.SaveAndLoad)
                    {
                        // The outgoing gamer's file is saved first, which also clears the profile.
                        // The new gamer's file is loaded afterwards.
                        SaveProfileData(container);
                        LoadProfileData(container);
                        if (profile == null)
                            profile = new PlayerProfile(gamer.Gamertag);
                    }

                    // Done is set after every mode, so each pass through Busy ends the cycle.
                    stage = StorageStage.Done;
                    break;
                case StorageStage.Done:
                    // The container is released before going back to Idle, so the next request
                    // must obtain a new one.
                    storageManager.EndStorageContainerUse();
                    stage = StorageStage.Idle;
                    break;
            }
        }

        public bool SaveProfile()
        {
            // Saving is refused in trial mode or while another operation is in progress. A false
            // return tells the caller that nothing was queued.
            if (Guide.IsTrialMode == false && stage == StorageStage.Idle)
            {
                mode = StorageMode.Save;
                stage = StorageStage.RequestingContainer;
                return true;
            }
            return false;
        }

        public bool LoadProfile()
        {
            if(stage == StorageStage.Idle)
            {
                mode = StorageMode.Load;
                stage = StorageStage.RequestingContainer;
                return true;
            }
            return false;
        }

        public void LoadProfileData(object context)
        {
            StorageContainer container = context as StorageContainer;

            if(gamer != null)
            {
                Stream stream = null;
                try
                {
                    // The file name is the current gamer's gamertag plus ".xml", kept in the
                    // shared filename field.
                    filename = gamer.Gamertag + ".xml";
                    if (container.FileExists(filename))
                    {
                        stream = container.OpenFile(filename, FileMode.Open);

                        try
                        {
                            // On success, the stored volumes are applied to the AudioManager.
                            // Malformed XML makes Deserialize throw; the error is written to the
                            // console and the previous profile is kept.
                            profile = xml.Deserialize(stream) as PlayerProfile;

                            AudioManager.Volume = profile.Volume;
                            AudioManager.MusicVolume = profile.MusicVolume;
                        }
                        catch (System.InvalidOperationException e)
                        {
                            System.Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                        }
                    }
                }
                catch (IOException)
                {
                    
                }
                finally
                {
                    // The finally block closes the stream on every path, including after a caught
                    // exception.
                    if (stream != null)
                        stream.Close();
                }
            }
        }

        private void SaveProfileData(StorageContainer container)
        {
            // The outgoing gamer is preferred, so a sign-out or a switch writes to the old
            // gamertag's file. With no gamer of either kind, nothing is written.
            if (signingOutGamer != null)
            {
                filename = signingOutGamer.Gamertag + ".xml";
            }
            else if (gamer != null)
            {
                filename = gamer.Gamertag + ".xml";
            }
            else
            {
                return;
            }

            Stream stream = null;
            try
            {
                stream = container.CreateFile(filename);

                if (stream != null)
                {
                    // Write from settings
                    profile.Volume = AudioManager.Volume;
                    // The current audio settings are copied into the profile so they are saved
                    // with it.
                    profile.MusicVolume = AudioManager.MusicVolume;
                    
                    try
                    {
                        xml.Serialize(stream, profile);
                    }
                    catch (System.Runtime.Serialization.SerializationException e)
                    {
                        System.Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                    }
                }
            }
            catch (IOException e)
            {
                System.Console.WriteLine("Failed to save. Reason: " + e.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            // After saving for an outgoing gamer, the profile is dropped so the next load starts
            // from the new gamer's file or from a new profile.
            if(signingOutGamer != null)
            {
                signingOutGamer = null;
                profile = null;
            }
        }

        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Only the main controller's index is handled. A sign-in while a gamer is already held
            // turns into a switch that saves the old profile and loads the new one.
            if ((int)e.Gamer.PlayerIndex == Input.MainController)
            {
                if(gamer != null)
                    signingOutGamer = gamer;

                gamer = e.Gamer;

                if (signingOutGamer != null)
                {
                    mode = StorageMode.SaveAndLoad;
                }
                else
                {
                    mode = StorageMode.Load;
                }

                stage = StorageStage.RequestingContainer;
            }
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if ((int)e.Gamer.PlayerIndex == Input.MainController)
            {
                if (gamer != null)
                {
                    signingOutGamer = gamer;
                }

                gamer = null;

                // Only the mode changes here and the stage is left as it is, so the save happens
                // the next time the cycle reaches Busy.
                if (signingOutGamer != null)
                {
                    mode = StorageMode.Save;
                }
            }

        }

        enum StorageMode
        {
            Load,
            Save,
            SaveAndLoad
        }
    }
}
