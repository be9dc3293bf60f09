/*
 * Component that fetches a Label through GetComponent when started; its per-frame Update does
 * nothing.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class GlowPowerCountDown : GameComponent
    {
        private Label label;
 
        public override void Start()
        {
            label = GetComponent<Label>();
        }

        public override void Update(float time)
        {
           
        }
    }
}
