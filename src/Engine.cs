using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Glowbz
{
	/// <summary>
	/// The game: reads input each frame, updates and draws the scene, and loads content
	/// </summary>
	public class Engine : Game
	{
		private static Engine instance;
		private static Dictionary<string, object> assets = new Dictionary<string, object>();
		private GraphicsDeviceManager graphicsDeviceManager;

		public static GraphicsDevice Graphics { get { return instance.GraphicsDevice; } }
		public static Vector2 Screen { get { return new Vector2(1280, 720); } }
		public static Vector2 ScreenCenter { get { return Screen / 2; } }
		public static Rectangle TitleSafeArea { get { return new Rectangle(64, 36, 1152, 648); } }

		public Engine()
		{
			instance = this;
			graphicsDeviceManager = new GraphicsDeviceManager(this);
			graphicsDeviceManager.PreferredBackBufferWidth = (int)Screen.X;
			graphicsDeviceManager.PreferredBackBufferHeight = (int)Screen.Y;
			Content.RootDirectory = "Content";
			Window.Title = "Glowbz";
		}

		protected override void LoadContent()
		{
			SceneManager.Initialize();
		}

		protected override void Update(GameTime gameTime)
		{
			Input.Update();
			SceneManager.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			SceneManager.Draw();
			base.Draw(gameTime);
		}

		/// <summary>
		/// Loads an asset once and keeps it: sounds from .wav, songs from .ogg, the rest (fonts, .png textures) through the ContentManager
		/// </summary>
		/// <param name="name">Asset name, in any case</param>
		public static T Load<T>(string name)
		{
			name = name.ToLowerInvariant();
			object asset;
			if (!assets.TryGetValue(name, out asset))
			{
				string path = Path.Combine(AppContext.BaseDirectory, instance.Content.RootDirectory, name);
				if (typeof(T) == typeof(SoundEffect))
					asset = SoundEffect.FromFile(path + ".wav");
				else if (typeof(T) == typeof(Song))
					asset = Song.FromUri(name, new Uri(path + ".ogg"));
				else
					asset = instance.Content.Load<T>(name);
				assets.Add(name, asset);
			}
			return (T)asset;
		}

		public static void ExitGame()
		{
			instance.Exit();
		}
	}
}
