/*
 * Shows a coin-purchase window with four coin packs, each bought through the in-app helper on the
 * activity. LoadContent starts the helper's setup and creates a close button plus four purchase
 * buttons that start disabled with a "--" caption. Update polls inAppHelper._products every frame
 * until the list holds exactly four entries. It then matches each product id by substring to a
 * button, copies the store price into that button's caption, stores the product's list index in
 * Data2 and enables it. A click passes that index back to PurchaseProduct. DrawScreen draws the
 * pack labels, the coin amounts and the HUD over the background.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Engine;
using Engine.Window;
using Engine.Sprite;
using Engine.Objects;
using Engine.UI;
using Exterminator;

namespace Scenes.Shop
{
    public class ShopCoinScene : BaseWindow
    {
        Texture2D texture_backgr = null;
        string[] _name;
        SoundEffect csnd = null;
        /// <summary>
        /// Set once the product list has been read, so the button fill in Update happens a single
        /// time.
        /// </summary>
        bool isprdupdated = false;


        ScreenAnimation sa_open = new ScreenAnimation();
        bool _isopenanimation = true;

        public ShopCoinScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider)
            : base(pTheGame, pTheServiceProvider)
        {
            
        }
        /// <summary>
        /// StartSetup runs before any button exists; the product list is not read here but picked
        /// up later by the polling in Update.
        /// </summary>
        public override void LoadContent()
        {
            ((Activity)theGame.activity).inAppHelper.StartSetup();


            texture_backgr = theGame.engineContent.FindTexureByID("purchaseback");
            csnd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            AddUIButtonComponent(new Button("btnClose", theGame,
                                new Rectangle(204, 935, 76, 77),
                                theGame.engineContent.FindTexureByID("button_close"), null, null,
                                new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, csnd));

            _name = new string[]
            {
                theGame.gameSetting.Language.MSG_DBLPWR,
                theGame.gameSetting.Language.MSG_SHIELD,
                theGame.gameSetting.Language.MSG_DRILL,
                theGame.gameSetting.Language.MSG_DOG
        };

            

            FindButtonByID("btnClose").OnClick += delegate(object s, EventArgs e)
            {
                // Data is expected to hold the window to return to; only a BaseWindow is
                // reactivated before this window is removed and disposed.
                if ((Data != null) && (Data is BaseWindow))
                {
                    ((BaseWindow)Data).ActivateWindow();
                }
                theGame.Windows.Remove(this);
                Dispose();
            };

            sa_open.Elements.Add(new AnimElement()
            {
                Elemement = FindButtonByID("btnClose"),
                AnimationType = enumAnimType.atBottomToTop,
                Speed = 2800,
                StartPos = Vector2.Zero,
                EndPos = new Vector2(204, 635),
                IsDone = false
            });
            sa_open.OnAnimationComplete += delegate(object s, EventArgs e) { _isopenanimation = false; };

            // Each purchase button starts with IsEnabled false, so it cannot be clicked before
            // Update has given it a price and a product index in Data2. Rows are about 104 to 108
            // pixels apart, matching the text rows drawn in DrawScreen.
            AddUIButtonComponent(new Button("btn1", theGame,
                                new Rectangle(362, 146, 110, 90),
                                theGame.engineContent.FindTexureByID("button_purchase"), theGame.font, "--",
                                new Rectangle(0, 0, 110, 90), 0.7f, Color.White, Color.Black, Alignment.Center, false, csnd, true, 0.96f) { IsEnabled = false, IsZoomAnim = true, IsZoomNoOrigin = true});
            AddUIButtonComponent(new Button("btn2", theGame,
                                new Rectangle(362, 250, 110, 90),
                                theGame.engineContent.FindTexureByID("button_purchase"), theGame.font, "--",
                                new Rectangle(0, 0, 110, 90), 0.7f, Color.White, Color.Black, Alignment.Center, false, csnd, true, 0.96f) { IsEnabled = false, IsZoomAnim = true, IsZoomNoOrigin = true });
            AddUIButtonComponent(new Button("btn3", theGame,
                                new Rectangle(362, 353, 110, 90),
                                theGame.engineContent.FindTexureByID("button_purchase"), theGame.font, "--",
                                new Rectangle(0, 0, 110, 90), 0.7f, Color.White, Color.Black, Alignment.Center, false, csnd, true, 0.96f) { IsEnabled = false, IsZoomAnim = true, IsZoomNoOrigin = true });
            AddUIButtonComponent(new Button("btn4", theGame,
                                new Rectangle(362, 461, 110, 90),
                                theGame.engineContent.FindTexureByID("button_purchase"), theGame.font, "--",
                                new Rectangle(0, 0, 110, 90), 0.7f, Color.White, Color.Black, Alignment.Center, false, csnd, true, 0.96f) { IsEnabled = false, IsZoomAnim = true, IsZoomNoOrigin = true });


            // Data2 holds the index into inAppHelper._products that Update assigned, and
            // Convert.ToInt32 turns it back into an int. For example, if the product whose id
            // contains "exterminatorgamecoins3" sits at position 0, btn3.Data2 is 0 and clicking
            // btn3 calls PurchaseProduct(0).
            FindButtonByID("btn1").OnClick += delegate(object s, EventArgs e)
            {
                ((Activity)theGame.activity).inAppHelper.PurchaseProduct(Convert.ToInt32(((Button)s).Data2));
            };

            FindButtonByID("btn2").OnClick += delegate(object s, EventArgs e)
            {
                ((Activity)theGame.activity).inAppHelper.PurchaseProduct(Convert.ToInt32(((Button)s).Data2));
            };

            FindButtonByID("btn3").OnClick += delegate(object s, EventArgs e)
            {
                ((Activity)theGame.activity).inAppHelper.PurchaseProduct(Convert.ToInt32(((Button)s).Data2));
            };

            FindButtonByID("btn4").OnClick += delegate(object s, EventArgs e)
            {
                ((Activity)theGame.activity).inAppHelper.PurchaseProduct(Convert.ToInt32(((Button)s).Data2));
            };


            _isopenanimation = true;
            base.LoadContent();
        }


        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, Microsoft.Xna.Framework.Input.Touch.TouchCollection touchState, DisplayOrientation orientation)
        {
            // The animation is ticked only until its completion event clears _isopenanimation.
            if (_isopenanimation) sa_open.Update(gameTime);

            if (!isprdupdated)
            {
                if (((Activity)theGame.activity).inAppHelper._products != null)
                {
                    // Only a list of exactly four products is used. Any other count leaves every
                    // button disabled and polling continues on the next frame. If the count is
                    // four but an id matches none of the checks, isprdupdated is still set and
                    // that button stays disabled for good.
                    if (((Activity)theGame.activity).inAppHelper._products.Count == 4)
                    {
                        isprdupdated = true;
                        for (int i = 0; i < ((Activity)theGame.activity).inAppHelper._products.Count; i++)
                        {
                            // Matching uses IndexOf, so the check passes when the substring
                            // appears anywhere in ProductId. The first matching branch wins, and
                            // if two products match the same button, the later index overwrites
                            // the earlier one.
                            if (((Activity)theGame.activity).inAppHelper._products[i].ProductId.IndexOf("exterminatorgamecoins1") != -1)
                            {
                                FindButtonByID("btn1").Caption = ((Activity)theGame.activity).inAppHelper._products[i].Price;
                                FindButtonByID("btn1").Data2 = i;
                                // In each branch Caption is set before PrepareTexture is called
                                // and before the button is enabled; keep that order when changing
                                // how the price is shown.
                                FindButtonByID("btn1").PrepareTexture();
                                FindButtonByID("btn1").IsEnabled = true;
                            }
                            else if (((Activity)theGame.activity).inAppHelper._products[i].ProductId.IndexOf("exterminatorgamecoins2") != -1)
                            {
                                FindButtonByID("btn2").Caption = ((Activity)theGame.activity).inAppHelper._products[i].Price;
                                FindButtonByID("btn2").Data2 = i;
                                FindButtonByID("btn2").PrepareTexture();
                                FindButtonByID("btn2").IsEnabled = true;
                            }
                            else if (((Activity)theGame.activity).inAppHelper._products[i].ProductId.IndexOf("exterminatorgamecoins3") != -1)
                            {
                                FindButtonByID("btn3").Caption = ((Activity)theGame.activity).inAppHelper._products[i].Price;
                                FindButtonByID("btn3").Data2 = i;
                                FindButtonByID("btn3").PrepareTexture();
                                FindButtonByID("btn3").IsEnabled = true;
                            }
                            else if (((Activity)theGame.activity).inAppHelper._products[i].ProductId.IndexOf("exterminatorgamecoins4") != -1)
                            {
                                FindButtonByID("btn4").Caption = ((Activity)theGame.activity).inAppHelper._products[i].Price;
                                FindButtonByID("btn4").Data2 = i;
                                FindButtonByID("btn4").PrepareTexture();
                                FindButtonByID("btn4").IsEnabled = true;
                            }
                        }
                    }
                }
            }
            
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
            // Unlike the error overlay, this background is drawn at full opacity.
            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White);

            // Each pack has a label row and an amount row 30 pixels lower. Row 1 uses y 160 and
            // 190 beside the button at y 146.
            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_COINS1, new Rectangle(120, 160, 300, 30), Alignment.Left, Color.White, 0.7f);
            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_COINS2, new Rectangle(120, 264, 300, 30), Alignment.Left, Color.White, 0.7f);

            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_COINS3, new Rectangle(120, 367, 300, 30), Alignment.Left, Color.White, 0.7f);
            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_COINS4, new Rectangle(120, 475, 300, 30), Alignment.Left, Color.White, 0.7f);

            // The coin amounts are fixed strings and are not taken from the store data, so a
            // changed pack must be updated both here and in the product id matching in Update.
            DrawingTools.DrawString(spriteBatch, theGame.font, "10,000 " + theGame.gameSetting.Language.MSG_COINS, new Rectangle(120, 190, 300, 30), Alignment.Left, Color.Yellow, 0.8f);
            DrawingTools.DrawString(spriteBatch, theGame.font, "50,000 " + theGame.gameSetting.Language.MSG_COINS, new Rectangle(120, 294, 300, 30), Alignment.Left, Color.Yellow, 0.8f);
            
            DrawingTools.DrawString(spriteBatch, theGame.font, "150,000 " + theGame.gameSetting.Language.MSG_COINS, new Rectangle(120, 397, 300, 30), Alignment.Left, Color.Yellow, 0.8f);
            DrawingTools.DrawString(spriteBatch, theGame.font, "1,000,000 " + theGame.gameSetting.Language.MSG_COINS, new Rectangle(120, 505, 300, 30), Alignment.Left, Color.Yellow, 0.8f);


            // The HUD is drawn inside the same batch, after the text and before the base UI.
            theGame.Draw_HudInfo();



            // Base UI, including the close and purchase buttons, is drawn last and so appears on
            // top of the HUD and the labels.
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }
    }
}
