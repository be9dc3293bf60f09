/*
 * Shows a paged help screen. On its first update it builds a background and three labels; after
 * that, each update reads the main gamepad, where A and B step through pages 0 to lastPage and
 * Back returns to the menu scene. Each page's background is loaded by appending the page number to
 * a texture path. The Back and Next labels are shown or hidden so that each appears only when that
 * direction still has a page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Glowbz
{
    public class HelpController
        : GameComponent
    {
        const int lastPage = 2;
        private bool created;

        private int page;
        private Sprite background;
        private Label back;
        private Label next;

        public override void Start()
        {
            created = false;
        }

        public override void Update(float time)
        {
            // Creation is deferred from Start to the first Update and guarded by created, so it
            // runs once.
            if (!created)
            {
                SpriteFont font = Engine.Load<SpriteFont>("font_game");

                GameObject obj = Templates.CreateBackground("textures/help/help_screen0");
                background = obj.GetComponent<Sprite>();
                obj = Templates.CreateText(DrawOrder.ScreenDimmerOverlayAdditive, font, new Vector2(Engine.TitleSafeArea.Left, Engine.TitleSafeArea.Bottom), "B - Back", Color.Red, HorizontalAlignment.Left, VerticalAlignment.Bottom);
                back = obj.GetComponent<Label>();
                obj = Templates.CreateText(DrawOrder.ScreenDimmerOverlayAdditive, font, new Vector2(Engine.TitleSafeArea.Right, Engine.TitleSafeArea.Bottom), "A - Next", Color.Lime, HorizontalAlignment.Right, VerticalAlignment.Bottom);
                next = obj.GetComponent<Label>();

                obj = Templates.CreateText(DrawOrder.ScreenDimmerOverlayAdditive, font, new Vector2(Engine.ScreenCenter.X, Engine.TitleSafeArea.Bottom), "Back - Menu", Color.Yellow, HorizontalAlignment.Center, VerticalAlignment.Bottom);

                created = true;
                page = 0;
                // The "B - Back" label starts hidden because page 0 has no earlier page.
                back.GameObject.Visible = false;
            }

            if (IsMenuPressed())
            {
                // Back to menu
                SceneManager.LoadScene("menu_noreset_music");
            }
            // B is checked before A, so pressing both in one update only steps back.
            if (IsBackPressed())
            {
                if (page > 0)
                {
                    page--;
                    // Going from page 1 back to 0, for example, loads "textures/help/help_screen0"
                    // and hides the Back label.
                    background.Texture = Engine.Load<Texture2D>("textures/help/help_screen" + page);

                    if (page < lastPage)
                        next.GameObject.Show();

                    if (page == 0)
                        back.GameObject.Hide();
                }
            }
            else if (IsNextPressed())
            {
                if (page < lastPage)
                {
                    page++;
                    background.Texture = Engine.Load<Texture2D>("textures/help/help_screen" + page);

                    if (page > 0)
                        back.GameObject.Show();

                    // Reaching page 2 hides the Next label, since lastPage is 2.
                    if (page == lastPage)
                        next.GameObject.Hide();
                }
            }
        }

        private bool IsNextPressed()
        {
            return Input.IsGamePadButtonPressed(Buttons.A, Input.MainController);
        }

        private bool IsBackPressed()
        {
            return Input.IsGamePadButtonPressed(Buttons.B, Input.MainController);
        }

        private bool IsMenuPressed()
        {
            return Input.IsGamePadButtonPressed(Buttons.Back, Input.MainController);
        }
    }
}
