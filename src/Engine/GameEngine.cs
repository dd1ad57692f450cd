/*
 * Runs the game on a fixed 480x800 portrait canvas that is scaled to the real screen. It loads
 * settings, player data and a first batch of content, then loads the rest on a background thread
 * while a loading window is shown. Windows holds the screens: each frame Update polls input once
 * and passes it to every enabled window that wants updates, and Draw calls DrawScreen on every
 * visible one, both in list order, so later windows draw over earlier ones. The sound helpers
 * honour the settings and swallow playback exceptions, and CheckInsAds rations ads by counting its
 * calls.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Exterminator;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Engine
{
	public class GameEngine : Game
	{
		public Android.App.Activity activity;

		public GraphicsDeviceManager graphics;

		public SpriteBatch spriteBatch;

		public Matrix globalTransformation;

		public Vector3 screenScalingFactor;

		public GameSettings gameSetting { get; private set; }

		public EngineContentClass engineContent { get; private set; }

		public PlayerData PlayerData = new PlayerData();

		public Random random = new Random();

		private Vector2 baseScreenSize = new Vector2(480f, 800f);

		public List<Window.BaseWindow> Windows = new List<Window.BaseWindow>();

		private bool wasContinuePressed;

		private GamePadState gamePadState;

		private KeyboardState keyboardState;

		public TouchCollection touchState;

		public Texture2D texture_hudcoin;

		public Texture2D texture_hudlevel;

		public SpriteFont font;

		public Song songMusic;

		public int AdvertlessAccess;

		public int advertrnd;

		public int advertlvlrnd;

		public GameEngine()
		{
			graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";
			graphics.PreferMultiSampling = true;
			graphics.SynchronizeWithVerticalRetrace = false;
			graphics.IsFullScreen = true;
			// 25 ms per tick gives 40 fixed updates a second.
			TargetElapsedTime = TimeSpan.FromMilliseconds(25.0);
			IsFixedTimeStep = true;
			graphics.SupportedOrientations = (DisplayOrientation.Portrait | DisplayOrientation.PortraitDown);
		}

		protected override void Initialize()
		{
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			// Per-axis scale from the base canvas to the back buffer, for example 1080x1920 gives
			// x = 1080/480 = 2.25 and y = 1920/800 = 2.4, so the scale need not be uniform.
			float x = GraphicsDevice.PresentationParameters.BackBufferWidth / baseScreenSize.X;
			float y = GraphicsDevice.PresentationParameters.BackBufferHeight / baseScreenSize.Y;
			screenScalingFactor = new Vector3(x, y, 1f);
			// The camera zoom uses the preferred back-buffer size, while the scale above uses the
			// presentation parameters; both are divided by the same base size.
			Camera.Instance.Zoom = graphics.PreferredBackBufferHeight / baseScreenSize.Y;
			Camera.Instance.Zoomx = graphics.PreferredBackBufferWidth / baseScreenSize.X;
			// Windows pass this matrix to SpriteBatch.Begin, so they can draw in base-canvas
			// coordinates.
			globalTransformation = Matrix.CreateScale(screenScalingFactor);
			// Settings must be loaded before the thread starts, because the loading window reads
			// gameSetting.Language for its message.
			gameSetting = new GameSettings(this);
			gameSetting.LoadSettings();
			PlayerData.GetData();
			engineContent = new EngineContentClass();
			songMusic = Content.Load<Song>("Sounds/music");
			// LoadLeads runs synchronously before the thread starts, and the thread looks up
			// menubackgr and wait_red straight away, so those must be available by then.
			engineContent.LoadLeads(this, true, "");
			// The loading window sits in Windows while the rest loads. It is removed only after
			// the main scene is added, so the list is never left without a window. The list is
			// changed only on the UI thread, which also runs Update and Draw over it. Music
			// starts after loading ends.
			new System.Threading.Thread(delegate()
			{
				Window.LoadingWindow loadingWindow = new Window.LoadingWindow(this, Services, engineContent.FindTexureByID("menubackgr"), engineContent.FindAnimationByID("wait_red"));
				loadingWindow.ID = "waiter";
				loadingWindow.MessageString = gameSetting.Language.MSG_LOADING;
				activity.RunOnUiThread(() => Windows.Add(loadingWindow));
				engineContent.LoadContents(this, true);
				texture_hudcoin = engineContent.FindTexureByID("hud_coin");
				texture_hudlevel = engineContent.FindTexureByID("hud_level");
				Scenes.MainScene mainScene = new Scenes.MainScene(this, Services);
				mainScene.ID = "main";
				activity.RunOnUiThread(delegate
				{
					Windows.Add(mainScene);
					loadingWindow.IsVisible = false;
					loadingWindow.IsEnabled = false;
					Windows.Remove(loadingWindow);
					loadingWindow.Dispose();
					loadingWindow = null;
				});
				PlayMusic();
			}).Start();
		}

		protected override void UnloadContent()
		{
		}

		/// <summary>
		/// Returns the first window whose ID matches, such as "waiter" or "main", or null if none
		/// does.
		/// </summary>
		public Window.BaseWindow FindWindowByID(string id)
		{
			foreach (Window.BaseWindow window in Windows)
			{
				if (window.ID == id)
				{
					return window;
				}
			}
			return null;
		}

		private void HandleInput()
		{
			keyboardState = Keyboard.GetState();
			gamePadState = GamePad.GetState(PlayerIndex.One);
			touchState = TouchPanel.GetState();
			// True when Space, gamepad A or any touch is down this frame.
			wasContinuePressed = keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A) || touchState.AnyTouch();
		}

		/// <summary>
		/// Each PlaySound overload returns silently when sound is off or the effect is null. Any
		/// exception from playback is caught and dropped.
		/// </summary>
		public void PlaySound(SoundEffect ef, float pVolume)
		{
			if (!gameSetting.IsSound || ef == null)
			{
				return;
			}
			try
			{
				ef.Play(pVolume, 0f, 0f);
			}
			catch
			{
			}
		}

		public void PlaySound(SoundEffect ef)
		{
			if (!gameSetting.IsSound || ef == null)
			{
				return;
			}
			try
			{
				// Default volume 0.8, with pitch and pan at 0.
				ef.Play(0.8f, 0f, 0f);
			}
			catch
			{
			}
		}

		public void PlaySound(SoundEffectInstance ef, float pVolume)
		{
			if (!gameSetting.IsSound || ef == null)
			{
				return;
			}
			try
			{
				// Setting Volume on the instance persists, so later plays of the same instance
				// keep this level.
				ef.Volume = pVolume;
				ef.Play();
			}
			catch
			{
			}
		}

		/// <summary>
		/// This does not check the sound setting, so a sound can still be stopped after sound is
		/// switched off. Only a playing instance is stopped.
		/// </summary>
		public void StopSound(SoundEffectInstance ef)
		{
			if (ef == null)
			{
				return;
			}
			try
			{
				if (ef.State == SoundState.Playing)
				{
					ef.Stop();
				}
			}
			catch
			{
			}
		}

		public void MusicVolume(float pVolume)
		{
			MediaPlayer.Volume = pVolume;
		}

		public void StopMusic()
		{
			if (MediaPlayer.State == MediaState.Playing)
			{
				MediaPlayer.Stop();
			}
		}

		public void PlayMusic()
		{
			// Starts only from Stopped or Paused and only when music is enabled. It resets the
			// volume to 0.2, which overrides any earlier MusicVolume call.
			if ((MediaPlayer.State == MediaState.Stopped || MediaPlayer.State == MediaState.Paused) && gameSetting.IsMusic)
			{
				MediaPlayer.Volume = 0.2f;
				MediaPlayer.Play(songMusic);
				MediaPlayer.IsRepeating = true;
			}
		}

		/// <summary>
		/// Purchasers never see ads. Otherwise the counter runs 0→1, 1→2, and on the third call (2
		/// &gt; 1) it resets to 0 and shows an ad, so an ad appears every third call.
		/// </summary>
		public void CheckInsAds()
		{
			if (PlayerData.IsHasPurchase)
			{
				return;
			}
			if (AdvertlessAccess > 1)
			{
				AdvertlessAccess = 0;
				((Exterminator.Activity)activity).ShowAd();
			}
			else
			{
				AdvertlessAccess++;
			}
		}

		protected override void Update(GameTime gameTime)
		{
			HandleInput();
			// An index loop that rereads Count on each pass lets the list grow during the loop
			// without the exception a foreach would throw.
			for (int i = 0; i < Windows.Count; i++)
			{
				if (Windows[i] != null && Windows[i].IsEnabled && Windows[i].IsDoUpdate)
				{
					Windows[i].Update(gameTime, keyboardState, gamePadState, touchState, Window.CurrentOrientation);
				}
			}
			base.Update(gameTime);
		}

		/// <summary>
		/// This must be called inside a SpriteBatch Begin/End pair opened by the caller. Coins are
		/// formatted with group separators (12345 gives 12,345 in cultures that use commas). A
		/// black copy offset by 2 pixels is drawn first as a shadow.
		/// </summary>
		public void Draw_HudInfo()
		{
			spriteBatch.Draw(texture_hudcoin, new Vector2(4f, 3f), null, Color.White, 0f, Vector2.Zero, 0.3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(font, $"{(float)PlayerData.GetCoins():#,##0}", new Vector2(40f, 3f), Color.Black, 0f, Vector2.Zero, 0.71f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(font, $"{(float)PlayerData.GetCoins():#,##0}", new Vector2(38f, 1f), Color.White, 0f, Vector2.Zero, 0.71f, SpriteEffects.None, 0f);
		}

		protected override void Draw(GameTime gameTime)
		{
			// Resetting to the back buffer means windows always draw to the screen, even if a
			// render target was left set.
			GraphicsDevice.SetRenderTarget(null);
			for (int i = 0; i < Windows.Count; i++)
			{
				if (Windows[i] != null && Windows[i].IsVisible)
				{
					Windows[i].DrawScreen(gameTime, spriteBatch);
				}
			}
			base.Draw(gameTime);
		}
	}
}
