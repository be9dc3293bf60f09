/*
 * Collects score dropped off at this object and shows it as one floating text once drops pause.
 * QueueScoreForDisplay adds to a running total and restarts the timer, and Update shows and clears
 * that total when the timer finishes. Start must run before Update, which uses the sprite and
 * director it fetches.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
    public class HomeController : GameComponent
    {
        long displayScore;
        Timer timer;
        SoundEffect dropoffSound;
        Sprite sprite;
        PlayerController playerController;
        GameDirector director;
        
        public HomeController()
        {
            timer = new Timer(0.25f);
            dropoffSound = Engine.Load<SoundEffect>("audio/IndieSFX/Pickups/wormhole_drop");
        }

        public override void Start()
        {
            sprite = this.GetComponent<Sprite>();
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            timer.Reset();
            displayScore = 0;            
        }

        public override void Update(float time)
        {
            base.Update(time);

            // Once the level is finished the object is hidden and any queued total is never shown.
            if (director.LevelFinished)
            {
                gameObject.Visible = false;
                return;
            }

            timer.Update(time);

            // Each drop restarts the timer, so close drops merge: 100 then 50 before it finishes
            // appear as one "+150".
            if (displayScore != 0 && timer.Finished)            
            {
                timer.Reset();
                
                Templates.CreateFloatingText(gameObject.Position, "+" + displayScore.ToString("N0"), SceneManager.FontGame, Color.Aqua, HorizontalAlignment.Center, VerticalAlignment.Bottom, 50f, null);                
                displayScore = 0;    
            }

            // Turns the sprite by one degree on each Update call, whatever the elapsed time.
            sprite.Rotation = Core.Rotate(sprite.Rotation, MathHelper.ToRadians(1f));
        }

        public void QueueScoreForDisplay(long score)
        {
            // The sound plays only for the first drop of a batch, not for drops added to a pending
            // total.
            if (displayScore == 0)
            {
                AudioManager.Play(dropoffSound);
            }
            displayScore += score;            
            timer.Reset();
        }
    }
}
