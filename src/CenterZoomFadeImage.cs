/*
 * Places its object's sprite at the screen centre and drives the sprite's opacity and scale from a
 * timer of length 2 each frame, then destroys the object once the timer finishes. Start must run
 * before Update, because it resets the timer and fetches the sprite.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class CenterZoomFadeImage : GameComponent
    {
        private Timer timer;
        private GameDirector director;
        private Sprite sprite;

        public CenterZoomFadeImage()
        {
            // The timer length sets how long the whole effect lasts, and Start resets it before
            // use.
            timer = new Timer(2);
        }

        public override void Start()
        {
            timer.Reset();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            sprite = GetComponent<Sprite>();
            gameObject.Position = Engine.ScreenCenter;
        }

        public override void Update(float time)
        {
            timer.Update(time);

            if(false == timer.Finished)
            {
                // This is the timer's progress ratio. At ratio r the sprite is white scaled by r
                // and sized 1.5 * (1 - r), so r = 0.5 gives half opacity at scale 0.75.
                float scale = timer.Current / timer.Time;
                sprite.Color = Color.White * scale;
                sprite.Scale = new Vector2(1.5f * (1 - scale));
            }
            else
            {
                Destroy(); // destroy the game object
            }
        }
    }
}
