/*
 * Runs the splash screen. Start fetches the storage, high-score and profile managers, starts the
 * music and arms a 3.75-second timer. Once that timer finishes, Update creates a centred "PRESS
 * START" label one time. Every frame it polls gamepads 0 to 3 for Start. A pad that is pressing
 * Start becomes the main controller, high scores are loaded, and the menu scene is loaded.
 */
#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Glowbz {
    /// <summary>
    /// This GameComponent handles the splash screen and its player input.
    /// </summary>
    public class SplashScreenController : GameComponent {
        #region Fields
        string menuScene;

        StorageContainer container;
        bool profileDataLoaded;
        StorageStage stage;
        
        Timer timer;

        bool startTextCreated;

        StorageManager storageManager;
        HighScoreManager highScoreManager;
        ProfileManager profileManager;

        Song song;

        AudioEngine audio;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the menu scene.
        /// </summary>
        public string MenuScene {
            get { return menuScene; }
            set { menuScene = value; }
        }
        #endregion

        //--------------------------------------------------------------------------

        /// <summary>
        /// Activate this GameComponent and setup the scene.
        /// </summary>
        public override void Start() {
            storageManager = SceneManager.GetGameObject(Template.StorageManager).GetComponent<StorageManager>();
            highScoreManager = SceneManager.GetGameObject(Template.HighScoreManager).GetComponent<HighScoreManager>();
            profileManager = SceneManager.GetGameObject(Template.ProfileManager).GetComponent<ProfileManager>();

            profileDataLoaded = false;
            stage = StorageStage.Idle;

            song = Engine.Load<Song>(@"audio/music/Composer/activated_for_war");
            MediaPlayer.Play(song);

            // This delay holds back the start prompt.
            timer = new Timer(3.75f);

            startTextCreated = false;
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Update this GameComponent.
        /// </summary>
        /// <param name="time">The elapsed game time.</param>
        public override void Update(float time) {
            timer.Update(time);

            // The flag keeps the prompt from being created again on later frames.
            if (!startTextCreated && timer.Finished) {
                string text = "PRESS START";
                Templates.CreateText(DrawOrder.TextOverlay, SceneManager.FontMenu,
                    Engine.ScreenCenter + new Vector2(0.0f, 80.0f), text, Color.White, HorizontalAlignment.Center,
                    VerticalAlignment.Top, null, false, null, false);

                startTextCreated = true;
            }

            // The loop does not break. If several pads hold Start in the same frame, each one
            // loads the scene, and the highest index ends up as the main controller.
            for (int i = 0; i < 4; ++i) {
                if (Input.IsGamePadButtonDown(Buttons.Start, i)) {
                    Input.MainController = i;
                    highScoreManager.LoadHighScores();
                    SceneManager.LoadScene(menuScene);
                }
            }
        }

    }
}
