/*
 * Shows the pre-game overlay and holds play until the player confirms. Start finds the game
 * director and restarts a half-second timer. Update builds a dimmer and a "Get Ready!" line on its
 * first call and adds a start prompt once the timer finishes. When A is pressed it removes the
 * overlay, sets the director to Running and destroys itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Glowbz
{
    public class PreGameScreen : GameComponent
    {
        private Timer timer;
        private GameObject dimmer;
        private GameObject getReady;
        private GameObject pressToPlay;
        private GameDirector director;

        public PreGameScreen()
        {
            timer = new Timer(.5f);
        }

        public override void Start()
        {
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            timer.Reset();
        }

        public override void Update(float time)
        {
            if (dimmer == null)
            {
                dimmer = Templates.CreateScreenDimmer(.75f);
                // Placed three large-font line spacings above the screen centre, clear of the
                // prompt drawn at the centre.
                getReady = Templates.CreateText(DrawOrder.ScreenDimmerOverlayAdditive, SceneManager.FontGameLarge, Engine.ScreenCenter - new Vector2(0f, SceneManager.FontGameLarge.LineSpacing * 3), "Get Ready!", Core.TextColor, HorizontalAlignment.Center, VerticalAlignment.Center);
            }

            timer.Update(time);

            if (timer.Finished)
            {
                if (pressToPlay == null)
                {
                    string gamepadButtonText = "PRESS A TO START";

                    pressToPlay = Templates.CreateText(DrawOrder.ScreenDimmerOverlayAdditive, SceneManager.FontGame, Engine.ScreenCenter, gamepadButtonText, Color.White, HorizontalAlignment.Center, VerticalAlignment.Center);
                }

                // Input is only checked after the half-second delay, once the prompt exists.
                if (IsContinueKeyPressed())
                {
                    // Fields are nulled after each Destroy, so the null checks above would build a
                    // fresh overlay if Update ran again.
                    dimmer.Destroy();
                    dimmer = null;
                    getReady.Destroy();
                    getReady = null;
                    pressToPlay.Destroy();
                    pressToPlay = null;

                    director.State = DirectorState.Running;
                    Destroy();
                }
            }
        }

        private bool IsContinueKeyPressed()
        {
            return Input.IsGamePadButtonPressed(Buttons.A, Input.MainController);
        }
    }
}
