/*
 * Places a label left of screen center at the top of the title-safe area and shows the player's
 * health as a percentage of maximum health.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class PlayerHealthText
        : GameComponent
    {
        Label text;
        PlayerController playerController;
        PlayerHealthBar bar;
        float textBarGap;

        public override void Start()
        {
            text = GetComponent<Label>();
            playerController = SceneManager.GetGameObject(Template.Player).GetComponent<PlayerController>();

            textBarGap = 25;
            gameObject.Position = new Vector2(Engine.ScreenCenter.X - 100, Engine.TitleSafeArea.Top);
        }

        public override void Update(float time)
        {
            // N0 with invariant culture prints a whole number, so a full 60 of 60 health prints
            // "100".
            text.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:N0}", playerController.Health / playerController.MaxHealth * 100);
        }
    }
}
