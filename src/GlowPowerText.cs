/*
 * Keeps a label at the top-left of the title-safe area that shows the director's level and its
 * current and target glow power.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class GlowPowerText
        : GameComponent
    {
        Label text;
        PlayerController playerController;
        GameDirector director;

        public override void Start()
        {
            text = GetComponent<Label>();
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();
            director = SceneManager.GetGameObject(Template.GameDirector).GetComponent<GameDirector>();

            gameObject.Position = new Vector2(Engine.TitleSafeArea.Left, Engine.TitleSafeArea.Top + 3);
        }

        public override void Update(float time)
        {
            // Invariant culture with N0 gives whole numbers with comma grouping, so 12345.6 shows
            // as "12,346" whatever the system locale.
            text.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Level {0}: {1:N0} / {2:N0}", 
                                      director.Level, director.GlowPower, director.GlowPowerTarget);
        }
    }
}
