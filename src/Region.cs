/*
 * A named rectangle used by the level editor; its position and size accessors read or write the
 * wrapped rect field.
 */
using Microsoft.Xna.Framework;

namespace Glowbz
{
    public class Region
    {
        // Name for level editor.
        public string name;

        // Overlay with a Rectangle for boundaries.
        [Microsoft.Xna.Framework.Content.ContentSerializerIgnore]
        public int X
        {
            get { return rect.X; }
            set { rect.X = value; }
        }

        /// <summary>
        /// X and Y are kept out of content serialization because they only mirror rect, a public
        /// field that is serialized itself.
        /// </summary>
        [Microsoft.Xna.Framework.Content.ContentSerializerIgnore]
        public int Y
        {
            get { return rect.Y; }
            set { rect.Y = value; }
        }
        
        /// <summary>
        /// Read-only views of rect. The region is moved through X, Y or rect, and resized only
        /// through rect.
        /// </summary>
        public int Left { get { return rect.Left; } }
        public int Right { get { return rect.Right; } }
        public int Top { get { return rect.Top; } }
        public int Bottom { get { return rect.Bottom; } }
        public int Width { get { return rect.Width; } }
        public int Height { get { return rect.Height; } }
        public Rectangle rect;

        public Point Center
        { 
            get { return rect.Center; }
        }

        /// <summary>
        /// Leaves rect at its default, a zero-size rectangle at the origin.
        /// </summary>
        public Region()
        {
        }

        public Region(int x, int y, int width, int height)
        {
            rect = new Rectangle(x, y, width, height);
        }

        public Region(Rectangle rectangle)
        {
            rect = rectangle;
        }
    }
}
