/*
 * Base for level logic: each Update runs the base update, then UpdateController, which subclasses
 * override and which does nothing here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
    public class LevelController : GameComponent
    {
        public override void Update(float time)
        {
            base.Update(time);

		    this.UpdateController(time);
        }

		protected virtual void UpdateController(float time)
		{
		}
	}
}
