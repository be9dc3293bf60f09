/*
 * A menu entry that steps the global music volume between 0 and 10 when its sub-options are
 * cycled. On each step it plays the menu's change sound and refreshes its label.
 */
namespace Glowbz
{
    public class MenuItemMusicVolume
        : MenuItem
    {
        public override void Start()
        {
            base.Start();
            SetText();
        }

        public override void CycleSubOptions(bool forward)
        {
            if (forward)
            {
                // At either limit nothing changes and no sound plays.
                if (AudioManager.MusicVolume < 10)
                {
                    AudioManager.MusicVolume++;
                    AudioManager.Play(menuController.ChangeSound);
                    SetText();
                }
            }
            else
            {
                if (AudioManager.MusicVolume > 0)
                {
                    AudioManager.MusicVolume--;
                    AudioManager.Play(menuController.ChangeSound);
                    SetText();
                }
            }
        }

        public void SetText()
        {
            // Shown scaled by ten, so a volume of 7 reads "Music Volume: 70".
            label.Text = string.Format("Music Volume: {0}", AudioManager.MusicVolume * 10);
        }
    }
}
