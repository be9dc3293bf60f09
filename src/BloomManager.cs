/*
 * Renders a layer into a full-size target, shrinks it into a target an eighth that size, then adds
 * both onto a given target. LoadContent must run first, and in each frame BeginDraw comes before
 * the layer is drawn and Draw comes after it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz
{
	/// <summary>
	/// Makes what is drawn between BeginDraw and Draw glow: the layer plus a blurred, downscaled copy of it
	/// </summary>
	public class BloomManager
	{
		private SpriteBatch sprite;
		private RenderTarget2D layerRenderTarget, glowRenderTarget;

		public void LoadContent()
		{
			PresentationParameters pp = Engine.Graphics.PresentationParameters;
			this.sprite = new SpriteBatch(Engine.Graphics);
			this.layerRenderTarget = new RenderTarget2D(Engine.Graphics, pp.BackBufferWidth, pp.BackBufferHeight);
			// This is an eighth of the back buffer, for example 160 by 90 for 1280 by 720. Integer
			// division rounds sizes down.
			this.glowRenderTarget = new RenderTarget2D(Engine.Graphics, pp.BackBufferWidth / 8, pp.BackBufferHeight / 8);
		}

		public void BeginDraw()
		{
			Engine.Graphics.SetRenderTarget(this.layerRenderTarget);
			Engine.Graphics.Clear(Color.Transparent);
		}

		public void Draw(RenderTarget2D target)
		{
			Engine.Graphics.SetRenderTarget(this.glowRenderTarget);
			Engine.Graphics.Clear(Color.Transparent);
			this.sprite.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp);
			// Opaque blending with linear sampling averages neighbouring pixels as the whole layer
			// is squeezed into the small target.
			this.sprite.Draw(this.layerRenderTarget, this.glowRenderTarget.Bounds, Color.White);
			this.sprite.End();

			Engine.Graphics.SetRenderTarget(target);
			// This clear wipes whatever the target already held, so the bloomed layer replaces its
			// contents instead of drawing over them.
			Engine.Graphics.Clear(Color.Transparent);
			this.sprite.Begin(SpriteSortMode.Deferred, BlendState.Additive, SamplerState.LinearClamp);
			this.sprite.Draw(this.layerRenderTarget, target.Bounds, Color.White);
			// Stretched back to full size with linear filtering, the small copy comes out soft. At
			// 0.75 it adds three quarters of its colour on top of the sharp layer.
			this.sprite.Draw(this.glowRenderTarget, target.Bounds, Color.White * 0.75f);
			this.sprite.End();
		}
	}
}
