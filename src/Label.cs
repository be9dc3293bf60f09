/*
 * Draws a text string at its object's position plus the parent offset, optionally with a shadow,
 * shifted so the text aligns around that point. The alignment offset is recomputed whenever the
 * font, text or either alignment changes, and again in Start, which also looks up the camera
 * object. Measuring uses the current font, so non-empty text needs a font set first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	public class Label : DrawableGameComponent
	{
		private SpriteFont font;
		public SpriteFont Font { get { return this.font; } set { this.font = value; this.CalculatePosition(); } }

		private string text;
		public string Text { get { return this.text; } set { this.text = value; this.CalculatePosition(); } }

		private Vector2 position;

		private Color color = Color.White;
		public Color Color { get { return this.color; } set { this.color = value; } }

		private bool shadowEnabled;
		public bool ShadowEnabled { get { return this.shadowEnabled; } set { this.shadowEnabled = value; } }

		private Color shadowColor = new Color(31, 31, 31);
		public Color ShadowColor { get { return this.shadowColor; } set { this.shadowColor = value; } }

		private HorizontalAlignment horizontalAlignment;
		public HorizontalAlignment HorizontalAlignment { get { return this.horizontalAlignment; } set { this.horizontalAlignment = value; this.CalculatePosition(); } }

		private VerticalAlignment verticalAlignment;
		public VerticalAlignment VerticalAlignment { get { return this.verticalAlignment; } set { this.verticalAlignment = value; this.CalculatePosition(); } }

		private Vector2 size;
		private GameObject camera;

		public Label()
		{
			this.drawOrder = Glowbz.DrawOrder.TextOverlay;
		}

		public override void Start()
		{
			this.camera = SceneManager.GetGameObject(Template.Camera);
			this.CalculatePosition();
		}

		public override void Draw(SpriteBatch sprite)
		{
			if(this.shadowEnabled)
			{
				// The shadow is drawn first, one unit down and right, so the main text covers it.
				sprite.DrawString(this.font, this.text, this.gameObject.Position + this.position + new Vector2(1.0f, 1.0f) + this.gameObject.GetTotalParentOffset(), this.shadowColor);
			}
			sprite.DrawString(this.font, this.text, this.gameObject.Position + this.position + this.gameObject.GetTotalParentOffset(), this.color);
		}

		/// <summary>
		/// The offsets are zero or negative, so the object position becomes the left, centre or
		/// right edge; text measuring 80 by 20, centred both ways, gives position (-40, -10).
		/// </summary>
		public void CalculatePosition()
		{
			// Null or empty text gets zero size and skips measuring, so no font is needed then.
			if(!String.IsNullOrEmpty(this.text))
			{
				this.size = this.font.MeasureString(this.text);
			}
			else
			{
				this.size = Vector2.Zero;
			}

			// An alignment value not listed here leaves that coordinate unchanged.
			switch(this.horizontalAlignment)
			{
				case HorizontalAlignment.Left:
					this.position.X = 0.0f;
					break;
				case HorizontalAlignment.Center:
					this.position.X = -(this.size.X / 2.0f);
					break;
				case HorizontalAlignment.Right:
					this.position.X = -this.size.X;
					break;
			}

			switch(this.verticalAlignment)
			{
				case VerticalAlignment.Top:
					this.position.Y = 0.0f;
					break;
				case VerticalAlignment.Center:
					this.position.Y = -(this.size.Y / 2.0f);
					break;
				case VerticalAlignment.Bottom:
					this.position.Y = -this.size.Y;
					break;
			}
		}
	}
}
