/*
 * Draws one texture at its game object's position plus all parent offsets, so a child's Position
 * acts as an offset from its parent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class Sprite : DrawableGameComponent
	{
		private Texture2D texture;
		/// <summary>
		/// The texture, setting it moves the origin to its center
		/// </summary>
		public Texture2D Texture
		{
			get { return this.texture; }
			set
			{
				this.texture = value;
				// A null texture keeps the old origin, and any origin set earlier is replaced, so
				// custom origins must be set afterward.
				if(value != null) this.Origin = new Vector2(value.Width / 2, value.Height / 2);
			}
		}

		public Color Color = Color.White;
		public float Rotation;
		public Vector2 Scale = Vector2.One;
		public Vector2 Origin;

		public Sprite(Texture2D texture, DrawOrder drawOrder)
		{
			this.Texture = texture;
			this.drawOrder = drawOrder;
		}

		public override void Draw(SpriteBatch sprite)
		{
			sprite.Draw(this.texture, this.gameObject.Position + this.gameObject.GetTotalParentOffset(), null, this.Color, this.Rotation, this.Origin, this.Scale, SpriteEffects.None, 0.0f);
		}
	}
}
