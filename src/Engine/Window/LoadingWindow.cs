/*
 * Full-screen loading screen that draws a background, a spinner animation, an optional centred
 * message with a shadow and an optional random hint. It draws inside its own SpriteBatch Begin/End
 * using the engine's global scale, so every position is in 480x800 canvas units. GameEngine shows
 * it, with MessageString set, while content loads on a background thread, and removes it once the
 * main scene is added.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Engine.Sprite;
using Engine.UI;

namespace Engine.Window
{
	public class LoadingWindow : BaseWindow
	{
		private Texture2D backgrTexture;

		private Animation waitAnimation;

		private AnimationPlayer animPlayer;

		private Texture2D texture_hint;

		/// <summary>
		/// Picked once, on the first draw with hints enabled, and kept for the life of the window.
		/// </summary>
		private string loadingmsg = "";

		public bool isShowMessages = false;

		/// <summary>
		/// In canvas units; at a 2.25 x-scale the spinner's x of 210 lands at 472.5 screen pixels.
		/// </summary>
		private Vector2 spinnerPosition = new Vector2(210f, 300f);

		/// <summary>
		/// Text band 40 pixels high at y 390 across the 480-wide screen. textShadowBounds is the
		/// same band moved one pixel right and down for the shadow.
		/// </summary>
		private Rectangle textBounds = new Rectangle(0, 390, 480, 40);

		private Rectangle textShadowBounds = new Rectangle(1, 391, 480, 40);

		public string MessageString = "";

		private Random random = new Random();

		public LoadingWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider, Texture2D pBackgrTexture, Animation pWaitAnimation) : base(pTheGame, pTheServiceProvider)
		{
			backgrTexture = pBackgrTexture;
			waitAnimation = pWaitAnimation;
			// This runs after the base constructor has already called LoadContent.
			animPlayer.PlayAnimation(waitAnimation);
		}

		public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
		{
			base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
		}

		public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Immediate sort mode with the global scale matrix; base.DrawScreen is called before
			// End, so the buttons share this batch and transform.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
			spriteBatch.Draw(backgrTexture, Vector2.Zero, Color.White);
			animPlayer.Draw(gameTime, spriteBatch, spinnerPosition, SpriteEffects.None, 0.6f, 0f, Vector2.Zero, Color.White);
			if (!string.IsNullOrEmpty(MessageString))
			{
				// Shadow first, then white text on top, both at 0.8 scale.
				DrawingTools.DrawString(spriteBatch, theGame.engineContent.FindSpriteFontByID("Impact_52"), MessageString, textShadowBounds, Alignment.Center, Color.Black, 0.8f);
				DrawingTools.DrawString(spriteBatch, theGame.engineContent.FindSpriteFontByID("Impact_52"), MessageString, textBounds, Alignment.Center, Color.White, 0.8f);
			}
			if (isShowMessages)
			{
				if (texture_hint == null)
				{
					// Loaded lazily through Content on the first draw that shows hints.
					texture_hint = theGame.Content.Load<Texture2D>("UI/Window/hint");
				}
				if (loadingmsg == "")
				{
					// The language code picks a hint table, and any unlisted code falls back to
					// English. random.Next(0, Length) excludes the upper bound, so the index
					// always falls within the table.
					if (theGame.gameSetting.Lang == "EN")
					{
						loadingmsg = Language.EMESSAGES_EN[random.Next(0, Language.EMESSAGES_EN.Length)];
					}
					else if (theGame.gameSetting.Lang == "TR")
					{
						loadingmsg = Language.EMESSAGES_TR[random.Next(0, Language.EMESSAGES_TR.Length)];
					}
					else if (theGame.gameSetting.Lang == "DE")
					{
						loadingmsg = Language.EMESSAGES_DE[random.Next(0, Language.EMESSAGES_DE.Length)];
					}
					else if (theGame.gameSetting.Lang == "FR")
					{
						loadingmsg = Language.EMESSAGES_FR[random.Next(0, Language.EMESSAGES_FR.Length)];
					}
					else if (theGame.gameSetting.Lang == "ES")
					{
						loadingmsg = Language.EMESSAGES_ES[random.Next(0, Language.EMESSAGES_ES.Length)];
					}
					else if (theGame.gameSetting.Lang == "RU")
					{
						loadingmsg = Language.EMESSAGES_RU[random.Next(0, Language.EMESSAGES_RU.Length)];
					}
					else if (theGame.gameSetting.Lang == "GR")
					{
						loadingmsg = Language.EMESSAGES_GR[random.Next(0, Language.EMESSAGES_GR.Length)];
					}
					else if (theGame.gameSetting.Lang == "IT")
					{
						loadingmsg = Language.EMESSAGES_IT[random.Next(0, Language.EMESSAGES_IT.Length)];
					}
					else if (theGame.gameSetting.Lang == "ED")
					{
						loadingmsg = Language.EMESSAGES_ED[random.Next(0, Language.EMESSAGES_ED.Length)];
					}
					else if (theGame.gameSetting.Lang == "ML")
					{
						loadingmsg = Language.EMESSAGES_ML[random.Next(0, Language.EMESSAGES_ML.Length)];
					}
					else if (theGame.gameSetting.Lang == "PO")
					{
						loadingmsg = Language.EMESSAGES_PO[random.Next(0, Language.EMESSAGES_PO.Length)];
					}
					else
					{
						loadingmsg = Language.EMESSAGES_EN[random.Next(0, Language.EMESSAGES_EN.Length)];
					}
				}
				// Hint panel at y 500; its text sits at (213, 630) with a black copy one pixel
				// right and down.
				spriteBatch.Draw(texture_hint, new Vector2(0f, 500f), null, Color.White);
				spriteBatch.DrawString(theGame.font, loadingmsg, new Vector2(214f, 631f), Color.Black, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
				spriteBatch.DrawString(theGame.font, loadingmsg, new Vector2(213f, 630f), Color.White, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
			}
			// Calling the base sets IsReady and draws the buttons before the batch ends.
			base.DrawScreen(gameTime, spriteBatch);
			spriteBatch.End();
		}
	}
}
