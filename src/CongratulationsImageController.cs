/*
 * Fades the object's sprite from transparent to opaque white over five seconds after Start, then
 * holds it fully opaque.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class CongratulationsImageController : GameComponent
    {
        float fadeInTime;
        float timer;
        Sprite sprite;

        public override void Start()
        {
            sprite = GetComponent<Sprite>();
            fadeInTime = 5.0f;
            timer = fadeInTime;
            sprite.Color = Color.White * 0.0f;
        }

        public override void Update(float time)
        {
            timer -= time;

            if (timer >= 0)
            {
                // Alpha rises linearly as the timer counts down. With 2.5 seconds left, 1 - 2.5/5
                // gives half opacity.
                sprite.Color = Color.White * (1.0f - (timer / fadeInTime));
            }
            else
            {
                sprite.Color = Color.White;
            }
        }
    }
}
