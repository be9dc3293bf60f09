using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glowbz {
	/// <summary>
	/// The main class for managing game objects, manages updating and drawing of all game objects, plus game object caching
	/// </summary>
	public static class SceneManager {
		#region events

		/// <summary>
		/// Delegate function for before scene updates
		/// </summary>
		public static event Action<float> BeforeUpdate;
		/// <summary>
		/// Delegate function for after scene updates
		/// </summary>
		public static event Action<float> AfterUpdate;

		#endregion events

		#region fields

		private static SpriteFont
			font,
			fontDebug,
			fontTimer,
			fontScore,
			fontGame,
			fontGameLarge,
			fontMenu,
			fontStats;
		
		private static SpriteBatch sprite;
		
		private static BloomManager bloomManager;
		private static RenderTarget2D mergeRenderTarget, sceneRenderTarget;

		private static List<GameObject> cache, gameObjects;
		private static Dictionary<DrawOrder, List<GameObject>> drawableGameObjects = new Dictionary<DrawOrder, List<GameObject>>();

		private static bool
			sceneStarted = false, paused = false, abortUpdate = false;
		
		#endregion fields

		#region properties

		public static SpriteFont Font {
			get { return font; }
			set { font = value; }
		}

		public static SpriteFont LogFont {
			get { return fontDebug; }
			set { fontDebug = value; }
		}

		public static SpriteFont FontTimer {
			get { return fontTimer; }
			set { fontTimer = value; }
		}

		public static SpriteFont FontScore {
			get { return fontScore; }
			set { fontScore = value; }
		}
		
		public static SpriteFont FontGame {
			get { return fontGame; }
			set { fontGame = value; }
		}
		
		public static SpriteFont FontGameLarge {
			get { return fontGameLarge; }
			set { fontGameLarge = value; }
		}
		
		public static SpriteFont FontMenu {
			get { return fontMenu; }
			set { fontMenu = value; }
		}
		
		public static SpriteFont FontStats {
			get { return fontStats; }
			set { fontStats = value; }
		}
		
		/// <summary>
		/// Total list of all GameObjects in the scene
		/// </summary>
		public static List<GameObject> GameObjects { get { return gameObjects; } }

		/// <summary>
		/// Total count of all drawable GameObjects in the scene
		/// </summary>
		public static int DrawableGameObjectCount {
			get {
				int count = 0;
				foreach(KeyValuePair<DrawOrder, List<GameObject>> item in drawableGameObjects)
					count += item.Value.Count;
				return count;
			}
		}
		
		/// <summary>
		/// Total list of all cached GameObjects, these objects are deactiveted, but currently in use
		/// </summary>
		public static List<GameObject> Cache { get { return cache; } }
		
		/// <summary>
		/// Flag for pausing the game
		/// </summary>
		public static bool Paused {
			get { return paused; }
			set { paused = value; }
		}
		
		/// <summary>
		/// Flag for aborting game object updates in case the game object list has been reorganized
		/// </summary>
		public static bool AbortUpdate {
			get { return abortUpdate; }
			set { abortUpdate = value; }
		}
		
		/// <summary>
		/// BloomManager for the scene to manager bloom
		/// </summary>
		public static BloomManager BloomManager {
			get { return bloomManager; }
			set { bloomManager = value; }
		}

		public static int debugFrameId { get; set; }
		
		#endregion properties

		#region regular methods

		public static void Initialize() {
			font = Engine.Load<SpriteFont>("font_game");
			fontTimer = Engine.Load<SpriteFont>("font_timer");
			fontScore = Engine.Load<SpriteFont>("font_score");
			fontGame = Engine.Load<SpriteFont>("font_game");
			fontGameLarge = Engine.Load<SpriteFont>("font_game_large");
			fontMenu = Engine.Load<SpriteFont>("font_menu");
			fontStats = Engine.Load<SpriteFont>("font_stats");
			fontDebug = Engine.Load<SpriteFont>("font_debug");

			// create the list for storing cached game objects
			cache = new List<GameObject>(50);

			// create the list for storing all game objects
			gameObjects = new List<GameObject>(50);

			// create the lists for storing specific drawable game objects
			drawableGameObjects.Add(DrawOrder.BackgroundNonPremultiplied, new List<GameObject>());
			drawableGameObjects.Add(DrawOrder.AlphaBlend, new List<GameObject>(50));
			drawableGameObjects.Add(DrawOrder.Additive, new List<GameObject>(10));
			drawableGameObjects.Add(DrawOrder.TextOverlay, new List<GameObject>());
			drawableGameObjects.Add(DrawOrder.Player, new List<GameObject>(10));
			drawableGameObjects.Add(DrawOrder.ScreenDimmer, new List<GameObject>());
			drawableGameObjects.Add(DrawOrder.ScreenDimmerOverlay, new List<GameObject>(10));
			drawableGameObjects.Add(DrawOrder.ScreenDimmerOverlayAdditive, new List<GameObject>(10));
			drawableGameObjects.Add(DrawOrder.ScreenDimmerOverlayText, new List<GameObject>(10));

			// create the main sprite batcher
			sprite = new SpriteBatch(Engine.Graphics);
			
			// create the bloom manager
			bloomManager = new BloomManager();
			bloomManager.LoadContent();

			// create the render targets
			PresentationParameters pp = Engine.Graphics.PresentationParameters;
			mergeRenderTarget = new RenderTarget2D(Engine.Graphics, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat, pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
			sceneRenderTarget = new RenderTarget2D(Engine.Graphics, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat, pp.MultiSampleCount, RenderTargetUsage.PreserveContents);

			sceneStarted = false;
			paused = false;
			abortUpdate = false;

			LevelLoader.LoadLevel("splash");
		}
		
		/// <summary>
		/// Flags the scene to start its GameObjects again on the next update
		/// </summary>
		public static void Reset() {
			sceneStarted = false;
		}
		
		/// <summary>
		/// Updates the scene and all GameObjects in the scene
		/// </summary>
		/// <param name="time">The current game time</param>
		public static void Update(float time) {
			if(!sceneStarted) {
				foreach(GameObject gameObject in gameObjects)
					gameObject.Start();
				sceneStarted = true;
			}
			
			for(int i = 0; i < gameObjects.Count; ) {
				GameObject gameObject = gameObjects[i];
				if(gameObject.Active) {
					if(!paused || (paused && gameObject.IgnorePause)) {
						if(gameObject.Parent == null) {
							gameObject.Update(time);
							// if we're aborting, that means the game object list has been changed by updating an object, most likely by level loading from a touch-point
							// this will abort updating game objects in the current scene and wait until the next frame to resume
							if(abortUpdate) {
								abortUpdate = false;
								return;
							}
						}
					}
					i++;
				} else {
					gameObjects.Remove(gameObject);
					CacheGameObject(gameObject);
					
					foreach(KeyValuePair<DrawOrder, List<GameObject>> pair in drawableGameObjects)
						for(int j = 0; j < pair.Value.Count; ) {
							GameObject drawableGameObject = pair.Value[j];
							if(!drawableGameObject.Active) {
								pair.Value.RemoveAt(j);
							} else {
								j++;
							}
						}
				}
			}
		}

		public static void Draw() {
			Engine.Graphics.SetRenderTarget(sceneRenderTarget);
			Engine.Graphics.Clear(Color.Black);

			if(sceneStarted) {
				foreach(KeyValuePair<DrawOrder, List<GameObject>> pair in drawableGameObjects) {
					// the type of blend to use on this draw order, it's defined in the inner switch block
					BlendState blendState = null;
					// a flag if the draw order needs to be drawn on a bloom layer
					bool postProcess = false;

					// setup the blend states
					switch(pair.Key) {
						case DrawOrder.BackgroundNonPremultiplied:
							blendState = BlendState.NonPremultiplied;
							postProcess = false;
							break;
						case DrawOrder.AlphaBlend:
						case DrawOrder.TextOverlay:
						case DrawOrder.Player:
						case DrawOrder.ScreenDimmer:
						case DrawOrder.ScreenDimmerOverlay:
						case DrawOrder.ScreenDimmerOverlayText:
							blendState = BlendState.AlphaBlend;
							postProcess = false;
							break;
						case DrawOrder.Additive:
						case DrawOrder.ScreenDimmerOverlayAdditive:
							blendState = BlendState.Additive;
							postProcess = true;
							break;
					}

					// has objects to draw
					if(pair.Value.Count > 0) {
						if(postProcess) {
							bloomManager.BeginDraw();
						}
						sprite.Begin(SpriteSortMode.Deferred, blendState);
						foreach(GameObject gameObject in pair.Value) {
							if(gameObject.Active && gameObject.Visible) {
								gameObject.Draw(sprite);
							}
						}
						sprite.End();

						if(postProcess) {
							bloomManager.Draw(mergeRenderTarget);
							Engine.Graphics.SetRenderTarget(sceneRenderTarget);
							sprite.Begin(SpriteSortMode.Immediate, blendState);
							sprite.Draw(mergeRenderTarget, new Rectangle(0, 0, Engine.Graphics.PresentationParameters.BackBufferWidth, Engine.Graphics.PresentationParameters.BackBufferHeight), Color.White);
							sprite.End();
						}
					}
				}
			}
			
			Engine.Graphics.SetRenderTarget(null);

			sprite.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
			sprite.Draw(sceneRenderTarget, new Rectangle(0, 0, Engine.Graphics.PresentationParameters.BackBufferWidth, Engine.Graphics.PresentationParameters.BackBufferHeight), Color.White);
			sprite.End();
		}
		
		/// <summary>
		/// Immediately adds a GameObject to the scene, and if it's drawable, it's added to the right draw-order list
		/// </summary>
		/// <param name="gameObject"></param>
		public static void AddGameObject(GameObject gameObject) {
			// check for drawable
			DrawableGameComponent component = gameObject.GetComponent<DrawableGameComponent>();
			if(component != null) {
				drawableGameObjects[component.DrawOrder].Add(gameObject);
			}
			
			// is this root?
			if(gameObject.Parent == null) {
				gameObjects.Add(gameObject);
			}

			// check children
			foreach(GameObject child in gameObject.GameObjects) {
				component = child.GetComponent<DrawableGameComponent>();
				if(component != null) {
					drawableGameObjects[component.DrawOrder].Add(child);
				}
			}
		}

		/// <summary>
		/// Adds a game object to the cache for re-use
		/// </summary>
		/// <param name="gameObject">GameObject to cache</param>
		public static void CacheGameObject(GameObject gameObject) {
			cache.Add(gameObject);
		}
		
		/// <summary>
		/// Attempts to retrieve an inactive GameObject from the cache
		/// </summary>
		/// <param name="template">The Template type to find</param>
		/// <returns>An active GameObject matching the passed Template type, or null if one isn't cached</returns>
		public static GameObject GetCachedGameObject(Template template) {
			GameObject go = null;
			foreach(GameObject gameObject in cache) {
				if(gameObject.Template == template) {
					go = gameObject;
					break;
				}
			}
			
			if(go != null) {
				cache.Remove(go);
				go.Activate(); // activates all game objects
				return go;
			}
			
			return null; // nothing found, we gotta make a new one
		}
		
		/// <summary>
		/// Get a GameObject in the scene, such as the Player
		/// </summary>
		/// <param name="template">Template type to search for</param>
		/// <returns>Returns the first GameObject with the passed in Template type, or null if it isn't found</returns>
		public static GameObject GetGameObject(Template template) {
			foreach(GameObject gameObject in gameObjects) {
				if(gameObject.Template == template) {
					return gameObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets a GameObject in the scene with the passed name
		/// </summary>
		/// <param name="name">Name of the GameObject</param>
		/// <returns>Returns the first GameObject with the passed name, or null if it isn't found</returns>
		public static GameObject GetGameObject(string name) {
			foreach(GameObject gameObject in gameObjects) {
				if(gameObject.Name == name) {
					return gameObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets a GameObject in the scene by template and name
		/// </summary>
		/// <param name="template">The Template type to search for</param>
		/// <param name="name">The name of the GameObject to search for</param>
		/// <returns>Returns the first GameObject with the passed template type and name, or null is it isn't found</returns>
		public static GameObject GetGameObject(Template template, string name) {
			foreach(GameObject gameObject in gameObjects) {
				if(gameObject.Template == template && gameObject.Name == name) {
					return gameObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Unloads the current scene, then loads a new scene
		/// </summary>
		/// <param name="scene">The scene to change to</param>
		public static void LoadScene(string scene) {
			UnloadScene();
			abortUpdate = true;
			LevelLoader.LoadLevel(scene); // immediately load the new level
		}

		/// <summary>
		/// Load a scene on top of the current scene
		/// </summary>
		/// <param name="scene"></param>
		public static void LoadSceneAdditive(string scene) {
			LevelLoader.LoadLevel(scene);
		}
		
		/// <summary>
		/// Removes all non-persistent game objects from the scene for a new scene
		/// </summary>
		public static void UnloadScene() {
			int i = 0;
			while(i < gameObjects.Count) {
				if(!gameObjects[i].Persistent) {
					gameObjects.RemoveAt(i);
				} else {
					i++;
				}
			}
			
			// since we have a lists of all game objects, then lists for each type of drawable items
			// find and remove any non-persistent for new scene
			foreach(KeyValuePair<DrawOrder, List<GameObject>> pair in drawableGameObjects)
				for(int j = 0; j < pair.Value.Count; ) {
					GameObject gameObject = pair.Value[j];
					if(!gameObject.Persistent) {
						pair.Value.RemoveAt(j);
					} else {
						j++;
					}
				}

			cache.Clear();
			sceneStarted = false;
		}
		#endregion regular methods
	}
}
