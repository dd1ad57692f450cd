/*
 * Builds an extras shop screen with four item rows; each row shows either an unlock button or a
 * buy button, depending on the player's level, unlock state and coins. LoadContent loads the
 * assets, wires the close button and its slide-in animation, then calls PrepareOthers to create
 * the per-row buttons. Each purchase or unlock changes theGame.PlayerData, saves it with SetData
 * followed by GetData, and calls PrepareOthers again to rebuild the rows. DrawScreen paints the
 * background, names, icons, counts and lock text for the same four rows, and then lets the base
 * window draw the buttons. Update only steps the open animation until it reports completion.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;

namespace Scenes.Shop
{
    /// <summary>
    /// Player equipment management.
    /// </summary>
    public class ExtraShopScene : Engine.Window.BaseWindow
    {
        /// <summary>
        /// Full-screen background drawn first, under the 50% "blank" overlay.
        /// </summary>
        Texture2D texture_backgr;
        Texture2D texture_blank;

        /// <summary>
        /// Played on a successful unlock or purchase; csnd is passed to the close button as its
        /// click sound.
        /// </summary>
        Microsoft.Xna.Framework.Audio.SoundEffect snd;
        Microsoft.Xna.Framework.Audio.SoundEffect csnd;

        /// <summary>
        /// Icons "extra1" to "extra4", indexed 0 to 3 so that row k uses texture_others[k].
        /// </summary>
        List<Texture2D> texture_others = new List<Texture2D>();
        /// <summary>
        /// Localised item names, indexed by the same row number k as the PlayerData "Other" arrays.
        /// </summary>
        string[] _name;

        /// <summary>
        /// Slides the close button in when the window opens.
        /// </summary>
        Engine.Sprite.ScreenAnimation sa_open = new Engine.Sprite.ScreenAnimation();
        /// <summary>
        /// While true, Update advances sa_open; the completion handler clears it so the animation
        /// stops being stepped.
        /// </summary>
        bool _isopenanimation = true;

        public ExtraShopScene(Engine.GameEngine pTheGame, IServiceProvider pTheServiceProvider)
            : base(pTheGame, pTheServiceProvider)
        {
        }

        /// <summary>
        /// The order matters: btnClose must exist before its OnClick handler and animation element
        /// look it up by ID, and PrepareOthers runs after the fixed UI so that only rows tagged "X"
        /// are rebuilt later.
        /// </summary>
        public override void LoadContent()
        {
            texture_backgr = theGame.engineContent.FindTexureByID("menubackgr");
            texture_blank = theGame.engineContent.FindTexureByID("blank");

            snd = theGame.engineContent.FindSoundById("snd_cash").SoundEffect;
            csnd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            // The close button has no Data, so PrepareOthers never treats it as a row button and
            // it survives every rebuild.
            AddUIButtonComponent(new Engine.UI.Button("btnClose", theGame, new Rectangle(204, 935, 76, 77),
                       theGame.engineContent.FindTexureByID("button_close"),
                       null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black,
                       Engine.UI.Alignment.Center, false, csnd));

            // The order must match row index k: 0 to 3 pair with texture_others and the PlayerData
            // arrays.
            _name = new String[] { theGame.gameSetting.Language.MSG_DBLPWR, theGame.gameSetting.Language.MSG_SHIELD, 
                theGame.gameSetting.Language.MSG_DRILL, theGame.gameSetting.Language.MSG_DOG};

            // Data on this window holds the caller; if it is a BaseWindow it is reactivated before
            // this window removes itself from theGame.Windows and disposes.
            FindButtonByID("btnClose").OnClick += (s, e) =>
            {
                if (Data != null)
                {
                    if (Data is Engine.Window.BaseWindow)
                    {
                        ((Engine.Window.BaseWindow)Data).ActivateWindow();
                    }
                }

                theGame.Windows.Remove(this);
                Dispose();
            };

            //add textures...
            for (int i = 0; i < 4; i++)
            {
                // The IDs are built from i + 1, so i = 0 loads "extra1".
                texture_others.Add(theGame.engineContent.FindTexureByID("extra" + (i + 1).ToString()));
            }


            // The button starts at y 935 and moves upward at speed 2800 toward y 635.
            sa_open.Elements.Add(new Engine.Sprite.AnimElement() { Elemement = FindButtonByID("btnClose"), AnimationType = Engine.Sprite.enumAnimType.atBottomToTop, Speed = 2800, StartPos = Vector2.Zero, EndPos = new Vector2(204, 635), IsDone = false });
            sa_open.OnAnimationComplete += (s, e) =>
            {
                _isopenanimation = false;
            };

            PrepareOthers();

            // Sets the flag again so the open animation runs on every load.
            _isopenanimation = true;

            base.LoadContent();
        }

        /// <summary>
        /// Rebuilds every row button from the current PlayerData. It is called at load and again
        /// after each unlock or purchase, so the buttons always reflect saved counts and unlock
        /// state.
        /// </summary>
        void PrepareOthers()
        {
            bool again = true;
            Engine.UI.Button button;
            // Removing from UIComponents while indexing forward shifts the next item into the
            // current slot, where it is skipped. The pass therefore repeats until one finds no
            // more buttons tagged "X".
            while (again)
            {
                again = false;
                // Each component is cast to Engine.UI.Button.
                for (int i = 0; i < UIComponents.Count; i++)
                {
                    button = ((Engine.UI.Button)UIComponents[i]);
                    if (button.Data != null)
                    {
                        if (button.Data.ToString() == "X")
                        {
                            again = true;
                            RemoveUIButtonComponent(button);
                            button.Dispose();
                        }
                    }
                }
            }

            // height is used as the x origin of the buy button (150 + 20 = 170). vpos is the row's
            // top and advances 130 per row: 60, 190, 320, 450.
            int height = 150;
            int vpos = 60;

            int offset = 0;

            for (int k = (0 + offset); k < (4 + offset); k++)
            {
                bool needunlock = true;

                // A row is open if the player's level meets the needed level or the row was
                // unlocked earlier. For example, needed 5 and level 3 with no unlock gives
                // needunlock = true.
                if (theGame.PlayerData.OtherNeededLevels[k] <= theGame.PlayerData.Level)
                {
                    needunlock = false;
                }
                else if (theGame.PlayerData.OtherUnlockedState[k] == true)
                {
                    needunlock = false;
                }


                // Reaching the level unlocks the row for good. For example, needed 5, level 7 and
                // unlocked false stores true and saves, so the row stays open even if the level
                // later compares differently.
                if (!needunlock && theGame.PlayerData.OtherNeededLevels[k] <= theGame.PlayerData.Level && theGame.PlayerData.OtherUnlockedState[k] == false)
                {
                    theGame.PlayerData.OtherUnlockedState[k] = true;
                    needunlock = false;
                    // SetData then GetData saves the change and reloads it, which keeps the
                    // in-memory data in step with what was stored.
                    theGame.PlayerData.SetData();
                    theGame.PlayerData.GetData();
                }

                if (needunlock)
                {   //--------------------------------------------------------------- UNLOCK BUTTON
                    // Data "X" marks the button for removal on the next rebuild; Data2 holds the
                    // row index k that its handlers read back.
                    AddUIButtonComponent(new Engine.UI.Button("btn_t" + k.ToString() + "_unlock", theGame, new Rectangle(300 + 5, vpos + 10, 136, 104),
                       theGame.engineContent.FindTexureByID("button_unlock"),
                       theGame.font, theGame.gameSetting.Language.MSG_UNLOCKNOW, new Rectangle(0, 5, 136, 20), 0.58f, Color.Yellow, Color.Black,
                       Engine.UI.Alignment.Center, true, null) { Data = "X", Data2 = k });

                    var b = FindButtonByID("btn_t" + k.ToString() + "_unlock");

                    b.OnClick += (s, e) =>
                    {
                        Engine.UI.Button ss = (Engine.UI.Button)s;

                        // If there are fewer coins than OtherUnlockPrices[k], the click does
                        // nothing: no sound, no state change.
                        if (theGame.PlayerData.GetCoins() >= theGame.PlayerData.OtherUnlockPrices[Convert.ToInt32(((Engine.UI.Button)s).Data2)])
                        {
                            theGame.PlaySound(snd);

                            theGame.PlayerData.OtherUnlockedState[Convert.ToInt32(((Engine.UI.Button)s).Data2)] = true;
                            // The unlock flag is set before the coins are taken, and both are
                            // saved together on the next line.
                            theGame.PlayerData.DecreaseCoins(theGame.PlayerData.OtherUnlockPrices[Convert.ToInt32(((Engine.UI.Button)s).Data2)]);

                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();

                            // Rebuilding replaces this unlock button with a buy button for row k,
                            // because OtherUnlockedState[k] is now true.
                            PrepareOthers();
                        }
                    };

                    // A custom draw replaces the default button rendering: the texture, a shadowed
                    // caption, a coin icon and the price.
                    b.OnCustomDraw += (s, e) =>
                    {
                        Engine.UI.Button but = s as Engine.UI.Button;

                        // The button is tinted Wheat while touched as press feedback;
                        // AlphaColorRate also lets it fade.
                        Color c = (but.IsTouching) ? Color.Wheat : Color.White;

                        theGame.spriteBatch.Draw(but.Texture, but.Rectangle, c * but.AlphaColorRate);

                        // The caption is drawn first at the shadow offset in the shadow colour,
                        // then at the caption offset in the fore colour.
                        Engine.UI.DrawingTools.DrawString(theGame.spriteBatch, but.CapitionSpriteFont, but.Caption,
                        new Rectangle(but.Rectangle.Left + but.captionShadowPosition.Left, but.Rectangle.Top + but.captionShadowPosition.Top,
                            but.captionShadowPosition.Width, but.captionShadowPosition.Height),
                            but.Alignment, but.CaptionShadowColor, but.CaptionSize);

                        Engine.UI.DrawingTools.DrawString(theGame.spriteBatch, but.CapitionSpriteFont, but.Caption,
                            new Rectangle(but.Rectangle.Left + but.CaptionPosition.Left, but.Rectangle.Top + but.CaptionPosition.Top,
                                but.CaptionPosition.Width, but.CaptionPosition.Height),
                                but.Alignment, but.CaptionForeColor, but.CaptionSize);
                        //prise

                        theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(but.Rectangle.Left + 10, but.Rectangle.Top + 53), null, Color.White, 0f, Vector2.Zero, 0.28f, SpriteEffects.None, 0f);

                        // The price is drawn twice, one pixel apart, to give a shadow. "{0:#,##0}"
                        // groups thousands, so 1500 shows as 1,500 with the current culture's
                        // separator.
                        theGame.spriteBatch.DrawString(theGame.font, string.Format("{0:#,##0}", theGame.PlayerData.OtherUnlockPrices[Convert.ToInt32(but.Data2)]),
                            new Vector2(but.Rectangle.Left + 36, but.Rectangle.Top + 53), but.CaptionShadowColor, 0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0f);

                        theGame.spriteBatch.DrawString(theGame.font, string.Format("{0:#,##0}", theGame.PlayerData.OtherUnlockPrices[Convert.ToInt32(but.Data2)]),
                            new Vector2(but.Rectangle.Left + 35, but.Rectangle.Top + 52), but.CaptionForeColor, 0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0f);
                    };
                    //--------------------------------------------------------------- UNLOCK BUTTON
                }
                else
                {   //--------------------------------------------------------------- BUY BUTTON

                    // The buy button has an empty caption because its custom draw writes the
                    // MSG_BUY label and the price itself.
                    AddUIButtonComponent(new Engine.UI.Button("btn_t" + k.ToString() + "_ammo", theGame, new Rectangle(height + 20, vpos + 55, 210, 65),
                        theGame.engineContent.FindTexureByID("button_buy"),
                        theGame.font, "", new Rectangle(0, 5, 220, 75), 0.62f, Color.Yellow, Color.Black,
                        Engine.UI.Alignment.Center, true, null) { Data = "X", Data2 = k });

                    var b = FindButtonByID("btn_t" + k.ToString() + "_ammo");

                    // Ten units is the cap: at 10 or more the button is disabled and uses the
                    // disabled texture. The check only runs when the rows are rebuilt.
                    if (theGame.PlayerData.Others[k] >= 10)
                    {
                        b.IsEnabled = false;
                        b.Texture = theGame.engineContent.FindTexureByID("button_buydisabled");
                    }

                    // When the player can afford OtherPrices[k], a click adds one unit, takes the
                    // price, saves, and rebuilds, so that a tenth purchase disables the button.
                    b.OnClick += (s, e) =>
                    {
                        if (theGame.PlayerData.GetCoins() >= theGame.PlayerData.OtherPrices[Convert.ToInt32(((Engine.UI.Button)s).Data2)])
                        {
                            theGame.PlaySound(snd);

                            theGame.PlayerData.Others[Convert.ToInt32(((Engine.UI.Button)s).Data2)]++;
                            theGame.PlayerData.DecreaseCoins(theGame.PlayerData.OtherPrices[Convert.ToInt32(((Engine.UI.Button)s).Data2)]);

                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();

                            PrepareOthers();
                        }
                    };

                    b.OnCustomDraw += (s, e) =>
                    {
                        Engine.UI.Button but = s as Engine.UI.Button;

                        Color c = (but.IsTouching) ? Color.Wheat : Color.White;

                        // The draw check uses the same limit of 10 as the disable check. Below it
                        // the price is shown; at the cap MSG_MAX replaces the price and coin icon.
                        if (theGame.PlayerData.Others[Convert.ToInt32(but.Data2)] < 10)
                        {

                            theGame.spriteBatch.Draw(but.Texture, but.Rectangle, c * but.AlphaColorRate);

                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_BUY,
                            new Vector2(but.Rectangle.Left + 40, but.Rectangle.Top + 2), Color.Wheat, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0f);

                            theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(but.Rectangle.Left + 50, but.Rectangle.Top + 23), null, Color.White, 0f, Vector2.Zero, 0.36f, SpriteEffects.None, 0f);
                            // The price is converted to float before formatting. "#,##0" still
                            // shows no decimals, so 250 prints as 250.
                            theGame.spriteBatch.DrawString(theGame.font, string.Format("{0:#,##0}", (float)theGame.PlayerData.OtherPrices[Convert.ToInt32(but.Data2)]),
                                    new Vector2(but.Rectangle.Left + 88, but.Rectangle.Top + 20), Color.Wheat, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            theGame.spriteBatch.Draw(but.Texture, but.Rectangle, c * but.AlphaColorRate);
                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_BUY,
                                new Vector2(but.Rectangle.Left + 40, but.Rectangle.Top + 2), Color.Wheat, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0f);

                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_MAX,
                                   new Vector2(but.Rectangle.Left + 88, but.Rectangle.Top + 20),
                                    Color.Wheat, 0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0f);

                        }

                    };
                    //--------------------------------------------------------------- BUY BUTTON
                }

                // Must keep the same 130-pixel step as DrawScreen so that the buttons line up with
                // the drawn rows.
                vpos += 130;
            }
        }

        public override void Update(GameTime gameTime,
            KeyboardState keyboardState,
            GamePadState gamePadState,
            TouchCollection touchState,
            DisplayOrientation orientation)
        {

            // Once OnAnimationComplete has fired, the animation is no longer updated.
            if (_isopenanimation)
            {
                sa_open.Update(gameTime);
            }

            // The base update runs after the animation step, so input and buttons use the button
            // position from this frame.
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        /// <summary>
        /// Draws everything inside one batch using theGame.globalTransformation, so all coordinates
        /// are in the game's virtual screen space.
        /// </summary>
        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);

            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White);

            // Drawing "blank" at 50% alpha over the background dims it behind the rows.
            spriteBatch.Draw(texture_blank, Vector2.Zero, Color.White * 0.5f);

            int width = 10;
            int vpos = 70;

            int s = 0;

            // The rows start at vpos 70, ten pixels below PrepareOthers' 60, and step 130 each, so
            // row k's text sits beside its buttons.
            for (int k = (0 + s); k < (4 + s); k++)
            {
                // The name is drawn in black two pixels down and right, then in white, which gives
                // a drop shadow.
                spriteBatch.DrawString(theGame.font, this._name[k], new Vector2(142, vpos + 7), Color.Black, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(theGame.font, this._name[k], new Vector2(140, vpos + 5), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);


                spriteBatch.Draw(texture_others[k], new Vector2(width, vpos), null, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);

                // The owned count is drawn white and then black one pixel up and left, so the
                // black copy ends up on top.
                Engine.UI.DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Others[k].ToString(), new Rectangle(width + 85, vpos + 76, 30, 20), Engine.UI.Alignment.Center, Color.White, 0.76f);
                Engine.UI.DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Others[k].ToString(), new Rectangle(width + 84, vpos + 75, 30, 20), Engine.UI.Alignment.Center, Color.Black, 0.76f);
                //---
                bool needunlock = true;

                // The lock test repeats PrepareOthers' rule, so the lock text appears exactly on
                // rows that show an unlock button. Both places must change together.
                if (theGame.PlayerData.OtherNeededLevels[k] <= theGame.PlayerData.Level)
                {
                    needunlock = false;
                }
                else if (theGame.PlayerData.OtherUnlockedState[k] == true)
                {
                    needunlock = false;
                }

                if (needunlock)
                {
                    // GetLevelDesc turns the needed level into the text inserted into
                    // MSG_UNLOCKLEVEL.
                    string des = Engine.Helper.Methods.GetLevelDesc(theGame.PlayerData.OtherNeededLevels[k]);

                    // A needed level of exactly 999 shows MSG_UNLOCKCOINS instead of the level
                    // requirement.
                    if (theGame.PlayerData.OtherNeededLevels[k] == 999)
                    {
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(width + 140, vpos + 40), Color.Black, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(width + 138, vpos + 38), Color.White, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(theGame.font,
                            string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, des), new Vector2(width + 140, vpos + 40), Color.Black, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, des), new Vector2(width + 138, vpos + 38), Color.White, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);
                    }
                }
                //---
                vpos += 130;
            }

            // The HUD is drawn before base.DrawScreen, and a deferred batch draws in submission
            // order, so the buttons end up above the HUD and rows. base.DrawScreen must stay
            // before End so that it draws inside this batch.
            theGame.Draw_HudInfo();

            // END
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }

    }
}
