/*
 * Moves a text label upward, fades it out over a fixed lifetime, then destroys itself. Font, text
 * and alignment are copied onto the sibling Label only once, in Start, so they must be set before
 * Start runs. Color and Speed are read every frame, so changes to them still take effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Glowbz
{
	public class FloatingText : GameComponent
	{
		private Timer timer;
		public float TimeToLive { get { return this.timer.Time; } set { this.timer.Time = value; } }
		
		private Color color;
		public Color Color { get { return this.color; } set { this.color = value; } }
		
		private float speed;
		public float Speed { get { return this.speed; } set { this.speed = value; } }

		private SpriteFont font;
		public SpriteFont Font { get { return this.font; } set { this.font = value; } }

		private string text;
		public string Text { get { return this.text; } set { this.text = value; } }

		private HorizontalAlignment halign;
		public HorizontalAlignment HorizontalAlignment { get { return this.halign; } set { this.halign = value; } }

		private VerticalAlignment valign;
		public VerticalAlignment VerticalAlignment { get { return this.valign; } set { this.valign = value; } }

		private Label label;
				
		public FloatingText()
		{
			// The default lifetime is five seconds; TimeToLive changes it.
			this.timer = new Timer(5.0f);
		}

		public override void Start()
		{
			this.label = this.GetComponent<Label>();
			this.timer.Reset();
			this.label.Font = this.font;
			this.label.HorizontalAlignment = this.halign;
			this.label.VerticalAlignment = this.valign;
			this.label.Text = this.text;
		}

		public override void Update(float time)
		{
			this.timer.Update(time);
			if(!this.timer.Finished)
			{
				// Subtracting moves the object up the screen by speed times the elapsed time.
				this.gameObject.Position -= new Vector2(0, (this.speed * time));
				// The colour is scaled by the timer's Current value over its full Time, so Current
				// 2.5 of Time 5 draws the label at half strength.
				this.label.Color = this.color * (this.timer.Current / this.timer.Time);
			}
			else
			{
				this.Destroy();
			}
		}
	}
}
