using Microsoft.Xna.Framework;

namespace Glowbz
{
    // Controls visibility of pause sign.  Only show when in Running state and game is paused.

    public class PauseController
        : GameComponent
    {
        private GameDirector director;

        public override void Start()
        {
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            gameObject.Position = Engine.ScreenCenter;
            // Starts hidden, and the first Update decides visibility.
            gameObject.Visible = false;
        }

        public override void Update(float time)
        {
            // Re-evaluated every frame, so the sign disappears as soon as play resumes or the
            // director leaves Running.
            gameObject.Visible = director.State == DirectorState.Running && SceneManager.Paused;
        }
    }
}
