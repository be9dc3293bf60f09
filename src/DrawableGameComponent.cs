/*
 * Adds a draw order to a game component, held in a protected field behind a read-write property.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class DrawableGameComponent : GameComponent
    {        
        protected DrawOrder drawOrder;

        public DrawOrder DrawOrder
        {
            get { return drawOrder; }
            set { drawOrder = value; }
        }
    }
}
