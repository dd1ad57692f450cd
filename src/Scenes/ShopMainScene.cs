/*
 * Builds the shop's main menu window. LoadContent fetches textures, a font and a click sound,
 * creates six buttons, and wires each category button to hide this window and push a sub-shop
 * window whose Data points back here. It also sets up two screen animations. Update runs the
 * one-shot opening slide-in until its completion event clears a flag, and ticks a looping bob
 * animation for the buy-coins badge on every frame. DrawScreen draws the background, a shadowed
 * title and the badge at the container's current Y, then the HUD and base drawing, all inside one
 * sprite batch that uses the game's global transformation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using Engine;
using Engine.Window;
using Engine.UI;
using Engine.Sprite;
using Scenes.Shop;
using Microsoft.Xna.Framework.Audio;

namespace Scenes
{
	public class ShopMainScene : BaseWindow
	{
		/// <summary>
		/// Starts true so the opening animation runs from the first Update. Once sa_open reports
		/// completion it is set false, and sa_open is no longer updated.
		/// </summary>
		private bool _isopenanimation = true;
		private Texture2D texture_backgr;
		private Texture2D texture_buycoins;
		private SpriteFont font52;
		
		private ScreenAnimation sa_open = new ScreenAnimation();
		
		/// <summary>
		/// Used only as a moving position for sa_bc. DrawScreen reads its Y to place the buy-coins
		/// badge and its label. It stays null until LoadContent runs.
		/// </summary>
		private AnimationObjectContainer anContainer_bc;
		private ScreenAnimation sa_bc = new ScreenAnimation();

		public ShopMainScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider) : base(pTheGame, pTheServiceProvider)
		{
		}
		
		public override void LoadContent()
		{
			this.texture_backgr = this.theGame.engineContent.FindTexureByID("menubackgr");
			this.texture_buycoins = this.theGame.engineContent.FindTexureByID("hud_buycoins");
			this.font52 = this.theGame.engineContent.FindSpriteFontByID("Impact_52");
			SoundEffect soundfx = this.theGame.engineContent.FindSoundById("snd_click").SoundEffect;
			// Close and buy-coin are constructed at Y 935, and sa_open later moves them up to Y
			// 635. Only this button has the zoom flag set.
			this.AddUIButtonComponent(new Button("btnBuyCoin", this.theGame, new Rectangle(368, 935, 76, 77), this.theGame.engineContent.FindTexureByID("button_buycoin"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx)
				{
					IsZoomAnim = true
				});
			
			this.AddUIButtonComponent(new Button("btnClose", this.theGame, new Rectangle(204, 935, 76, 77), this.theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx));
			this.AddUIButtonComponent(new Button("btnTanks", this.theGame, new Rectangle(510, 250, 341, 128), this.theGame.engineContent.FindTexureByID("button_shoptanks"), this.theGame.engineContent.FindSpriteFontByID("Impact_52"), this.theGame.gameSetting.Language.MSG_TANKS, new Rectangle(50, 0, 341, 90), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx));
			this.AddUIButtonComponent(new Button("btnTurrets", this.theGame, new Rectangle(510, 110, 341, 128), this.theGame.engineContent.FindTexureByID("button_shopturrets"), this.theGame.engineContent.FindSpriteFontByID("Impact_52"), this.theGame.gameSetting.Language.MSG_TURRETS, new Rectangle(50, 0, 314, 90), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx));
			this.AddUIButtonComponent(new Button("btnBombs", this.theGame, new Rectangle(510, 390, 341, 128), this.theGame.engineContent.FindTexureByID("button_shopbombs"), this.theGame.engineContent.FindSpriteFontByID("Impact_52"), this.theGame.gameSetting.Language.MSG_BOMBS, new Rectangle(50, 0, 341, 90), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx));
			this.AddUIButtonComponent(new Button("btnOthers", this.theGame, new Rectangle(510, 530, 341, 128), this.theGame.engineContent.FindTexureByID("button_shopothers"), this.theGame.engineContent.FindSpriteFontByID("Impact_52"), this.theGame.gameSetting.Language.MSG_EXTRAS, new Rectangle(50, 0, 341, 90), 1f, Color.White, Color.Black, Alignment.Center, false, soundfx));

			// Every sub-shop handler follows the same order. DeactivateWindow(false) runs first,
			// then the new window is added with Data = this, so the child holds a reference back
			// to this window and can reactivate it in the same way the close handler below
			// reactivates its own Data.
			this.FindButtonByID("btnTurrets").OnClick += delegate (object s, EventArgs e)
			{
				DeactivateWindow(false);
				this.theGame.Windows.Add(new TurretShopSene(this.theGame, this.theServiceProvide, false)
				{					
					ID = "shopturret",
					Data = this
				});
			};

            this.FindButtonByID("btnTanks").OnClick += delegate (object s, EventArgs e)
            {
                DeactivateWindow(false);
                this.theGame.Windows.Add(new TankShopScene(this.theGame, this.theServiceProvide)
                {
                    ID = "shoptank",
                    Data = this
                });
            };

            this.FindButtonByID("btnBombs").OnClick += delegate (object s, EventArgs e)
            {
                DeactivateWindow(false);
                this.theGame.Windows.Add(new BombShopScene(this.theGame, this.theServiceProvide)
                {
                    ID = "shopbombs",
                    Data = this
                });
            };

            this.FindButtonByID("btnOthers").OnClick += delegate (object s, EventArgs e)
            {
                DeactivateWindow(false);
                this.theGame.Windows.Add(new ExtraShopScene(this.theGame, this.theServiceProvide)
                {
                    ID = "shopextra",
                    Data = this
                });
            };

            // Hides and disables this window, removes it from theGame.Windows, restores whatever
            // window opened it, and disposes it last.
            this.FindButtonByID("btnClose").OnClick += delegate (object s, EventArgs e)
			{
				this.IsVisible = false;
				this.IsEnabled = false;
                this.theGame.Windows.Remove(this);
				// Data is set by whichever window opened this one. Only a BaseWindow is re-enabled
				// and made visible again; any other value is ignored.
				if (this.Data != null && this.Data is BaseWindow) //Reactivate a deacticated scene by this scene
                {
                    (this.Data as BaseWindow).IsEnabled = true;
                    (this.Data as BaseWindow).IsVisible = true;
                }
                this.Dispose();
            };

			this.FindButtonByID("btnBuyCoin").OnClick += delegate (object s, EventArgs e)
			{
				DeactivateWindow(false);
				this.theGame.Windows.Add(new ShopCoinScene(this.theGame, this.theServiceProvide)
				{
					ID = "shopcoin",
					Data = this
				});
			};

			// The four category buttons slide in from the left at speed 3800 and end at X 30. They
			// are stacked 130 px apart: Y 110, 240, 370 and 500.
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atLeftToRight, Elemement = FindButtonByID("btnTurrets"), Speed = 3800f, StartPos = Vector2.Zero, EndPos = new Vector2(30, 110), IsDone = false });
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atLeftToRight, Elemement = FindButtonByID("btnTanks"), Speed = 3800f, StartPos = Vector2.Zero, EndPos = new Vector2(30, 240), IsDone = false });
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atLeftToRight, Elemement = FindButtonByID("btnBombs"), Speed = 3800f, StartPos = Vector2.Zero, EndPos = new Vector2(30, 370), IsDone = false });
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atLeftToRight, Elemement = FindButtonByID("btnOthers"), Speed = 3800f, StartPos = Vector2.Zero, EndPos = new Vector2(30, 500), IsDone = false });

			// The two bottom buttons rise from their constructed Y of 935 to Y 635 at the slower
			// speed of 2800. Their X stays as constructed, at 204 and 368.
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atBottomToTop, Elemement = FindButtonByID("btnClose"), Speed = 2800f, StartPos = Vector2.Zero, EndPos = new Vector2(204, 635), IsDone = false });
			this.sa_open.Elements.Add(new AnimElement { AnimationType = enumAnimType.atBottomToTop, Elemement = FindButtonByID("btnBuyCoin"), Speed = 2800f, StartPos = Vector2.Zero, EndPos = new Vector2(368, 635), IsDone = false });
			// Clearing the flag here is what stops Update from calling sa_open again.
			this.sa_open.OnAnimationComplete += delegate (object s, EventArgs e)
			{
				this._isopenanimation = false;
			};

			this.anContainer_bc = new AnimationObjectContainer();
			this.anContainer_bc.Pos = new Vector2(310, 585);
			// A looping element moves the container from (310, 585) to a point 8 px higher, (310,
			// 577), at speed 20. This gives the badge a small vertical bob.
			this.sa_bc.Elements.Add(new AnimElement { AnimationType = enumAnimType.atBottomToTop, Elemement = this.anContainer_bc, Speed = 20f, StartPos = this.anContainer_bc.Pos, EndPos = this.anContainer_bc.Pos - new Vector2(0f, 8f), IsDone = false, IsLoop = true, IsReverse = false, IsFirstcontact = false});

			base.LoadContent();
		}

	    public override void Update(GameTime gameTime, KeyboardState keyboardState, Microsoft.Xna.Framework.Input.GamePadState gamePadState, TouchCollection touchState, Microsoft.Xna.Framework.DisplayOrientation orientation)
        {
			if (this._isopenanimation)
			{
				this.sa_open.Update(gameTime);
			}


			// Skips the badge animation if LoadContent has not yet created the container.
			if(this.anContainer_bc != null)
			{
				this.sa_bc.Update(gameTime);
			}

			base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

		public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Immediate sort mode draws in call order, so the background goes first and everything
			// after it appears on top.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, this.theGame.globalTransformation);
			spriteBatch.Draw(this.texture_backgr, Vector2.Zero, Color.White);

			// The title is drawn twice, first in black offset 2 px right and 2 px down, then in
			// white, which produces a drop shadow. Both use scale 0.8, centred in a 480-wide box.
			DrawingTools.DrawString(spriteBatch, this.font52, this.theGame.gameSetting.Language.MSG_SHOPTITLE, new Rectangle(2, 42, 480, 30), Alignment.Center, Color.Black, 0.8f);
			DrawingTools.DrawString(spriteBatch, this.font52, this.theGame.gameSetting.Language.MSG_SHOPTITLE, new Rectangle(0, 40, 480, 30), Alignment.Center, Color.White, 0.8f);

			// The badge X is fixed at 310 and only Y comes from the animated container, so only
			// vertical motion shows. The label sits 3 px lower and 2 px to the left, so it moves
			// with the badge.
			spriteBatch.Draw(this.texture_buycoins, new Vector2(310, this.anContainer_bc.Pos.Y), Color.White);
			DrawingTools.DrawString(spriteBatch, this.font52, theGame.gameSetting.Language.MSG_BUYCOINS, new Rectangle(308, (int)this.anContainer_bc.Pos.Y + 3, 120, 30), Alignment.Center, Color.Black, 0.44f);

			// The HUD and the base drawing are issued before End, inside this same batch and its
			// transformation.
			this.theGame.Draw_HudInfo();
			base.DrawScreen(gameTime, spriteBatch);
			spriteBatch.End();
		}
	}
}
