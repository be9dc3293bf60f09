/*
 * Anchors a label at the top-right of the title-safe area and rewrites it on each update with the
 * director's score.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class ScoreText
        : GameComponent
    {
        Label label;
        GameDirector director;
        GameObject gameTimer;

        public override void Start()
        {
            label = GetComponent<Label>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();
            gameTimer = SceneManager.GetGameObject(Template.GameTimerText);

            gameObject.Position = new Vector2(Engine.TitleSafeArea.Right, Engine.TitleSafeArea.Top + 3);
        }

        public override void Update(float time)
        {
            // Invariant culture keeps the grouping fixed, so 1500 reads "Score: 1,500".
            label.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Score: {0:N0}", director.Score);
        }
    }
}
