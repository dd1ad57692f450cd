/*
 * Runs a shop window that lists eight bombs across two pages of four and lets the player unlock
 * bombs and buy ammo with coins. LoadContent builds the fixed close, next and prev buttons, the
 * localized names and the bomb icons, then calls PrepareBombs. PrepareBombs rebuilds the per-row
 * unlock or buy buttons for the current page, and it runs again after every page switch and every
 * purchase. DrawScreen paints each row's name, icon, count and lock message, while the row buttons
 * draw themselves through their custom-draw handlers. Both methods turn activePage into the same
 * index range and read the shared PlayerData arrays with that index.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Engine.Sprite;

namespace Scenes.Shop
{
    /// <summary>
    /// BombShopScene
    /// </summary>
    public class BombShopScene : Engine.Window.BaseWindow
    {
        private Texture2D texture_backgr;
        private Texture2D texture_separator;
        private Texture2D texture_blank;
        private SoundEffect snd;
        private SoundEffect csnd;

        /// <summary>
        /// Localized bomb names, filled in LoadContent in a fixed order of eight; DrawScreen reads
        /// entry i as the label for bomb i.
        /// </summary>
        string[] _name;

        /// <summary>
        /// Icons for the eight bombs, loaded as bomb1 through bomb8 so that list index i matches
        /// bomb index i.
        /// </summary>
        private List<Texture2D> texture_bombs = new List<Texture2D>();
        /// <summary>
        /// Current page: 1 shows bombs 0-3 and 2 shows bombs 4-7. PrepareBombs and DrawScreen each
        /// turn it into a starting index of 0 or 4.
        /// </summary>
        int activePage = 1; //1-4 5-8
        /// <summary>
        /// Slides the close and next buttons into place when the window opens; Update advances it
        /// only while _isopenanimation is true.
        /// </summary>
        private ScreenAnimation sa_open = new ScreenAnimation();
        /// <summary>
        /// Cleared by sa_open's completion event, after which Update stops advancing the animation.
        /// </summary>
        private bool _isopenanimation = true;

        public BombShopScene(Engine.GameEngine pTheGame, IServiceProvider pTheServiceProvider)
            : base(pTheGame, pTheServiceProvider)
        {
        }

        public override void LoadContent()
        {
            texture_backgr = theGame.engineContent.FindTexureByID("menubackgr");
            texture_blank = theGame.engineContent.FindTexureByID("blank");
            texture_separator = theGame.engineContent.FindTexureByID("separator");

            snd = this.theGame.engineContent.FindSoundById("snd_cash").SoundEffect;
            csnd = this.theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            //BUTTONS//
            AddUIButtonComponent(new Engine.UI.Button("btnClose", theGame, new Rectangle(204, 935, 76, 77), theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Engine.UI.Alignment.Center, false, csnd));

            AddUIButtonComponent(new Engine.UI.Button("btnNext", theGame, new Rectangle(368, 935, 76, 77), theGame.engineContent.FindTexureByID("button_next"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Engine.UI.Alignment.Center, false, csnd));
            AddUIButtonComponent(new Engine.UI.Button("btnPrev", theGame, new Rectangle(35, 635, 76, 77), theGame.engineContent.FindTexureByID("button_prev"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Engine.UI.Alignment.Center, false, csnd));

            // DrawScreen reads _name[i], texture_bombs[i] and the PlayerData arrays with the same
            // i, so this order decides which name labels which bomb.
            _name = new string[] { theGame.gameSetting.Language.MSG_DYNAMITE, theGame.gameSetting.Language.MSG_FROZEN, theGame.gameSetting.Language.MSG_MINE, theGame.gameSetting.Language.MSG_MOLOTOV, theGame.gameSetting.Language.MSG_FIREBALL, theGame.gameSetting.Language.MSG_MISSILE, theGame.gameSetting.Language.MSG_CARPETBOMB, theGame.gameSetting.Language.MSG_NUKE };

            FindButtonByID("btnClose").OnClick += (s, e) =>
            {

                // When Data holds another window, that window is reactivated before this shop
                // removes itself from theGame.Windows and disposes.
                if (Data != null && Data is Engine.Window.BaseWindow)
                {
                    (Data as Engine.Window.BaseWindow).ActivateWindow();
                }

                theGame.Windows.Remove(this);
                this.Dispose();
            };

            // A page switch only changes activePage and rebuilds the row buttons. Next and prev
            // hide themselves and show the other, so one of the two is visible at a time.
            FindButtonByID("btnNext").OnClick += (s, e) =>
            {
                activePage = 2;
                PrepareBombs();

                (s as Engine.UI.Button).IsVisible = false;
                FindButtonByID("btnPrev").IsVisible = true;
            };

            // Hidden at the start because the window opens on page 1.
            FindButtonByID("btnPrev").IsVisible = false;
            FindButtonByID("btnPrev").OnClick += (s, e) =>
            {

                activePage = 1;
                PrepareBombs();

                (s as Engine.UI.Button).IsVisible = false;
                FindButtonByID("btnNext").IsVisible = true;
            };

            //BUTTONS//

            for (int i = 0; i < 8; i++)
            {
                // Texture IDs are one-based (bomb1..bomb8), while the list index is zero-based.
                texture_bombs.Add(theGame.engineContent.FindTexureByID("bomb" + (i + 1).ToString()));
            }

            // Both animated buttons end at y 635. The prev button is created directly at y 635 and
            // is not animated.
            sa_open.Elements.Add(new AnimElement() { Elemement = FindButtonByID("btnClose"), AnimationType = enumAnimType.atBottomToTop, Speed = 2800, StartPos = new Vector2(0, 0), EndPos = new Vector2(204, 635), IsDone = false });
            sa_open.Elements.Add(new AnimElement() { Elemement = FindButtonByID("btnNext"), AnimationType = enumAnimType.atBottomToTop, Speed = 2800, StartPos = new Vector2(0, 0), EndPos = new Vector2(368, 635), IsDone = false });

            sa_open.OnAnimationComplete += (s, e) =>
            {
                _isopenanimation = false;
            };

            // Builds the row buttons for page 1 before the base load runs.
            PrepareBombs();
            _isopenanimation = true;

            base.LoadContent();
        }

        /// <summary>
        /// Rebuilds the four row buttons for activePage. It first removes every button tagged with
        /// Data "X". Then, for each row, it adds either an unlock button, when the bomb is still
        /// level-locked and not bought, or an ammo buy button. Along the way it marks as unlocked,
        /// and saves, any bomb whose required level the player has reached.
        /// </summary>
        private void PrepareBombs()
        {
            bool found;
            // Removing a button inside the index loop shifts later items down, so a tagged button
            // right after a removed one can be skipped. The pass therefore repeats until a full
            // pass finds no tagged button.
            do
            {
                found = false;
                for (int i = 0; i < UIComponents.Count; i++)
                {
                    Engine.UI.Button Button = (Engine.UI.Button)UIComponents[i];
                    if (Button.Data != null && Button.Data.ToString() == "X")
                    {
                        found = true;
                        RemoveUIButtonComponent(Button);
                        Button.Dispose();
                    }
                }
            } while (found);


            // Row layout: the first row is at y 60 and each following row sits 130 lower, giving
            // rows at 60, 190, 320 and 450.
            int startX = 150;
            int startY = 60;
            int pageCount = 0;
            // Page 2 starts at bomb index 4, so the loop covers bombs 4-7; page 1 covers bombs
            // 0-3.
            if (activePage == 2)
            {
                pageCount = 4;
            }

            for (int i = pageCount; i < 4 + pageCount; i++)
            {
                // Despite its name, isUnlocked ends true only when the required level is above the
                // player's level and the bomb has not been bought, meaning the bomb is still
                // locked. Example: needed level 12, player level 8, not bought gives true, and an
                // unlock button is shown.
                bool isUnlocked = true;

                if (theGame.PlayerData.BombNeededLevels[i] <= theGame.PlayerData.Level)
                {
                    isUnlocked = false;
                }
                else if (theGame.PlayerData.BombUnlockedState[i])
                {
                    isUnlocked = false;
                }

                // A bomb whose required level has been reached but whose unlocked flag is still
                // false gets the flag set here, so reaching the level unlocks it without coins.
                // The change goes through the same SetData and GetData pair that the purchase
                // handlers use.
                if (isUnlocked == false && theGame.PlayerData.BombNeededLevels[i] <= theGame.PlayerData.Level && theGame.PlayerData.BombUnlockedState[i] == false)
                {
                    theGame.PlayerData.BombUnlockedState[i] = true;
                    isUnlocked = false;
                    theGame.PlayerData.SetData();
                    theGame.PlayerData.GetData();
                }

                if (isUnlocked)
                {
                    // Data "X" tags the button for removal on the next rebuild, and Data2 carries
                    // the bomb index that the click and draw handlers read back. The ID embeds the
                    // index, for example btn_t5_unlock, so FindButtonByID below finds this row's
                    // button.
                    AddUIButtonComponent(new Engine.UI.Button("btn_t" + i.ToString() + "_unlock", theGame, new Rectangle(startX + 155, startY + 10, 136, 104), theGame.engineContent.FindTexureByID("button_unlock"), theGame.font, theGame.gameSetting.Language.MSG_UNLOCKNOW, new Rectangle(0, 5, 136, 20), 0.58f, Color.Yellow, Color.Black, Engine.UI.Alignment.Center, true, null) { Data = "X", Data2 = i });

                    var b = FindButtonByID("btn_t" + i.ToString() + "_unlock");
                    b.OnClick += (s, e) =>
                    {
                        Engine.UI.Button bombButton = (Engine.UI.Button)s;
                        // Nothing happens when coins are short. On success the price is taken, the
                        // flag is set, the data is saved and the page is rebuilt, which replaces
                        // this unlock button with an ammo button for the same row.
                        if (theGame.PlayerData.GetCoins() >= theGame.PlayerData.BombUnlockPrices[Convert.ToInt32((s as Engine.UI.Button).Data2)])
                        {
                            theGame.PlaySound(snd);

                            theGame.PlayerData.BombUnlockedState[Convert.ToInt32((s as Engine.UI.Button).Data2)] = true;
                            theGame.PlayerData.DecreaseCoins(theGame.PlayerData.BombUnlockPrices[Convert.ToInt32((s as Engine.UI.Button).Data2)]);

                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();

                            PrepareBombs();
                        }
                    };

                    // Draws the button by hand: the texture is tinted Wheat while touched, then
                    // the caption with its shadow, then a coin icon and the unlock price.
                    b.OnCustomDraw += (s, e) =>
                    {
                        Engine.UI.Button btn = s as Engine.UI.Button;
                        Color textColor = btn.IsTouching ? Color.Wheat : Color.White;

                        theGame.spriteBatch.Draw(btn.Texture, btn.Rectangle, textColor * btn.AlphaColorRate);

                        Engine.UI.DrawingTools.DrawString(theGame.spriteBatch, btn.CapitionSpriteFont, btn.Caption, new Rectangle(btn.Rectangle.Left + btn.captionShadowPosition.Left, btn.Rectangle.Top + btn.captionShadowPosition.Top, btn.captionShadowPosition.Width, btn.captionShadowPosition.Height), btn.Alignment, btn.CaptionShadowColor, btn.CaptionSize);
                        Engine.UI.DrawingTools.DrawString(theGame.spriteBatch, btn.CapitionSpriteFont, btn.Caption, new Rectangle(btn.Rectangle.Left + btn.CaptionPosition.Left, btn.Rectangle.Top + btn.CaptionPosition.Top, btn.CaptionPosition.Width, btn.CaptionPosition.Height), btn.Alignment, btn.CaptionForeColor, btn.CaptionSize);

                        theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(btn.Rectangle.Left + 10, btn.Rectangle.Top + 53), null, Color.White, 0, Vector2.Zero, 0.28f, SpriteEffects.None, 0);

                        // The price is drawn twice, first as a shadow one pixel down and right.
                        // The format {0:#,##0} adds group separators, so 12500 shows as 12,500
                        // under a culture that uses commas.
                        theGame.spriteBatch.DrawString(theGame.font, String.Format("{0:#,##0}", theGame.PlayerData.BombUnlockPrices[Convert.ToInt32(btn.Data2)]), new Vector2(btn.Rectangle.Left + 36, btn.Rectangle.Top + 53), btn.CaptionShadowColor, 0, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                        theGame.spriteBatch.DrawString(theGame.font, String.Format("{0:#,##0}", theGame.PlayerData.BombUnlockPrices[Convert.ToInt32(btn.Data2)]), new Vector2(btn.Rectangle.Left + 35, btn.Rectangle.Top + 52), btn.CaptionForeColor, 0, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                    };
                }
                else
                {
                    AddUIButtonComponent(new Engine.UI.Button("btn_t" + i.ToString() + "_ammo", theGame, new Rectangle(startX + 20, startY + 55, 210, 65), theGame.engineContent.FindTexureByID("button_buy"), theGame.font, "", new Rectangle(0, 5, 220, 75), 0.62f, Color.Yellow, Color.Black, Engine.UI.Alignment.Center, true, null) { Data = "X", Data2 = i });

                    var b = FindButtonByID("btn_t" + i.ToString() + "_ammo");

                    // Once the player holds 10 or more of this bomb, the buy button is disabled
                    // and switched to the disabled texture. The rebuild after each purchase checks
                    // this again.
                    if (theGame.PlayerData.Bombs[i] >= 10)
                    {
                        b.IsEnabled = false;
                        b.Texture = theGame.engineContent.FindTexureByID("button_buydisabled");
                    }

                    b.OnClick += (s, e) =>
                    {
                        // Buys one unit at BombPrices[index] when coins cover it; otherwise
                        // nothing happens. The rebuild afterwards applies the 10-unit check to the
                        // new count.
                        if (theGame.PlayerData.GetCoins() >= theGame.PlayerData.BombPrices[Convert.ToInt32((s as Engine.UI.Button).Data2)])
                        {
                            theGame.PlaySound(snd);

                            theGame.PlayerData.Bombs[Convert.ToInt32((s as Engine.UI.Button).Data2)]++;
                            theGame.PlayerData.DecreaseCoins(theGame.PlayerData.BombPrices[Convert.ToInt32((s as Engine.UI.Button).Data2)]);

                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();

                            PrepareBombs();
                        }
                    };

                    b.OnCustomDraw += (s, e) =>
                    {
                        Engine.UI.Button btn = (s as Engine.UI.Button);
                        Color c = btn.IsTouching ? Color.Wheat : Color.White;

                        // Uses the same threshold of 10 as the enable check: below it the price
                        // and a coin icon are shown, and at 10 or more MSG_MAX replaces the price.
                        if (theGame.PlayerData.Bombs[Convert.ToInt32(btn.Data2)] < 10)
                        {
                            theGame.spriteBatch.Draw(btn.Texture, btn.Rectangle, c * btn.AlphaColorRate);
                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_BUY, new Vector2(btn.Rectangle.Left + 40, btn.Rectangle.Top + 2), Color.Wheat, 0.0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0.0f);
                            theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(btn.Rectangle.Left + 50, btn.Rectangle.Top + 23), null, Color.White, 0, Vector2.Zero, 0.36f, SpriteEffects.None, 0);
                            theGame.spriteBatch.DrawString(theGame.font, String.Format("{0:#,##0}", (float)theGame.PlayerData.BombPrices[Convert.ToInt32(btn.Data2)]), new Vector2(btn.Rectangle.Left + 88, btn.Rectangle.Top + 20), Color.Wheat, 0.0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0.0f);
                        }
                        else
                        {
                            theGame.spriteBatch.Draw(btn.Texture, btn.Rectangle, c * btn.AlphaColorRate);
                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_BUY, new Vector2(btn.Rectangle.Left + 40, btn.Rectangle.Top + 2), Color.Wheat, 0.0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0.0f);
                            theGame.spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_MAX, new Vector2(btn.Rectangle.Left + 88, btn.Rectangle.Top + 20), Color.Wheat, 0.0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0.0f);
                        }
                    };
                }

                // Moves down one row. The spacing of 130 is the same step DrawScreen uses, so the
                // buttons line up with the drawn rows.
                startY += 130;
            }
        }

        /// <summary>
        /// The open animation advances only until its completion event clears _isopenanimation,
        /// while the base update runs every frame.
        /// </summary>
        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            if (_isopenanimation)
            {
                sa_open.Update(gameTime);
            }
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        /// <summary>
        /// Uses SpriteSortMode.Immediate, so sprites appear in call order: the background and the
        /// half-transparent overlay come first, and base.DrawScreen runs last inside the same
        /// Begin/End pair.
        /// </summary>
        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);

            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White);
            spriteBatch.Draw(texture_blank, Vector2.Zero, Color.White * 0.5f);

            int pageCount = 0;
            if (activePage == 2)
            {
                pageCount = 4;
            }

            // Rows here start at y 70 and step by 130, the same spacing PrepareBombs uses for its
            // buttons.
            int startX = 10;
            int startY = 70;
            for (int i = pageCount; i < 4 + pageCount; i++)
            {
                // The name is drawn twice: black two pixels down and right as a shadow, then white
                // on top.
                spriteBatch.DrawString(theGame.font, _name[i], new Vector2(142, startY + 7), Color.Black, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(theGame.font, _name[i], new Vector2(140, startY + 5), Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f);

                spriteBatch.Draw(texture_bombs[i], new Vector2(startX, startY), null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

                // The count is drawn in white one pixel down and right, then in black on top.
                Engine.UI.DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Bombs[i].ToString(), new Rectangle(startX + 85, startY + 76, 30, 20), Engine.UI.Alignment.Center, Color.White, 0.76f);
                Engine.UI.DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Bombs[i].ToString(), new Rectangle(startX + 84, startY + 75, 30, 20), Engine.UI.Alignment.Center, Color.Black, 0.76f);


                // Repeats the locked test from PrepareBombs, so the lock message appears on the
                // same rows that get an unlock button.
                bool isUnlocked = true;

                if (theGame.PlayerData.BombNeededLevels[i] <= theGame.PlayerData.Level)
                {
                    isUnlocked = false;
                }
                else if (theGame.PlayerData.BombUnlockedState[i])
                {
                    isUnlocked = false;
                }

                if (isUnlocked)
                {
                    String level = Engine.Helper.Methods.GetLevelDesc(theGame.PlayerData.BombNeededLevels[i]);

                    // A required level of 999 shows the coin-unlock message. Any other level shows
                    // MSG_UNLOCKLEVEL, filled with the text GetLevelDesc returns for that level.
                    if (theGame.PlayerData.BombNeededLevels[i] == 999)
                    {
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(startX + 140, startY + 40), Color.Black, 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(startX + 138, startY + 38), Color.White, 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, level), new Vector2(startX + 140, startY + 40), Color.Black, 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                        spriteBatch.DrawString(theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, level), new Vector2(startX + 138, startY + 38), Color.White, 0.0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0.0f);
                    }  
                }

                startY += 130;
            }

            // HUD info is drawn inside this batch, before the base drawing.
            theGame.Draw_HudInfo();

            base.DrawScreen(gameTime, spriteBatch);

            spriteBatch.End();
        }

    }
}
