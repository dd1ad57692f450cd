/*
 * Shows a shop screen that pages through five tanks, one at a time, and lets the player unlock,
 * upgrade or equip the tank on the current page. The index activePage is shared by every handler
 * and draw step. The Next and Prev handlers change it, and PrepareTank then recomputes the lock
 * state, the tank picture and which of the Unlock, Upgrade and Equip buttons are visible.
 * LoadContent builds all buttons and their click and custom-draw handlers before it calls
 * PrepareTank, because PrepareTank looks those buttons up by ID. Purchases change PlayerData, save
 * it and reload it, and DrawScreen reads the stats, prices and lock text for the current page on
 * each frame while an opening animation slides two buttons into place.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine;
using Engine.Helper;
using Engine.Sprite;
using Engine.UI;
using Engine.Window;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
#pragma warning disable 618

namespace Scenes
{
    /// <summary>
    /// Runs as a window over another window: the window passed in Data, if it is a BaseWindow, is
    /// reactivated when this one closes.
    /// </summary>
    public class TankShopScene : BaseWindow
    {
        Texture2D texture_ubar;
        /// <summary>
        /// Index of the tank being shown, from 0 to 4. The Next and Prev buttons hide themselves at
        /// the ends, so the index stays within _names and the player data arrays.
        /// </summary>
        int activePage;

        Texture2D texture_backgr;
        Texture2D texture_separator;
        Texture2D texture_blank;
        /// <summary>
        /// snd plays on a successful unlock or upgrade. csnd is passed to the close, navigation and
        /// equip buttons as their click sound.
        /// </summary>
        SoundEffect snd,csnd;

        Texture2D texture_tank;

        /// <summary>
        /// Positions of the two bars behind the speed and armor rows drawn in DrawScreen, placed 40
        /// pixels apart.
        /// </summary>
        Vector2 pos_ubar1=new Vector2(20f,300f);
        Vector2 pos_ubar2=new Vector2(20f,340f);
        /// <summary>
        /// Draw position of the tank picture. PrepareTank sets it to x 10 for the equipped tank and
        /// x 9 for the others.
        /// </summary>
        Vector2 pos_texturetank=new Vector2(10f,95f);

        /// <summary>
        /// Set by PrepareTank. DrawScreen uses it to choose between the unlock requirement text and
        /// the upgrade level.
        /// </summary>
        bool islocked;

        /// <summary>
        /// Display names indexed by activePage. The five entries match the five pages the
        /// navigation allows.
        /// </summary>
        string[] _names = new string[5] {"Centurion","Excalibur","Challenger","Peacemaker","Conqueror"};

        /// <summary>
        /// Slides btnClose and btnNext upward when the window opens. _isopenanimation stays true
        /// until the animation reports completion, and Update advances it only while the flag is
        /// set.
        /// </summary>
        ScreenAnimation sa_open = new ScreenAnimation();
        bool _isopenanimation = true;

        public TankShopScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider)
			: base(pTheGame, pTheServiceProvider)
        {

        }

        /// <summary>
        /// Recomputes everything that depends on activePage. Call it after any change to the page
        /// or to the player's tank data, so the buttons and picture match PlayerData.
        /// </summary>
        void PrepareTank()
        {
            // Starts locked and is cleared by either of two rules: the player's level has reached
            // the tank's unlock level, or the tank was bought outright.
            islocked=true;

            // The equipped tank uses a texture with an sl suffix. For example, page 2 looks up
            // tank3sl when it is the selected tank and tank3 otherwise.
            texture_tank=theGame.engineContent.FindTexureByID("tank"+(activePage+1).ToString()+((activePage==theGame.PlayerData.SelectedTankIndex) ? "sl":""));
            pos_texturetank=(activePage==theGame.PlayerData.SelectedTankIndex) ? new Vector2(10f,95f) : new Vector2(9f,95f);

            if(theGame.PlayerData.TankUnlockLevel[activePage]<=theGame.PlayerData.Level)
            {
                islocked=false;
            }
            else
            if(theGame.PlayerData.TankUnlockStatus[activePage])
            {
                islocked=false;
            }

            // All three action buttons are hidden first, so every page starts from the same state
            // and only the matching buttons are shown again below.
            FindButtonByID("btnUpgrade").IsVisible = false;
            FindButtonByID("btnUnlock").IsVisible = false;
            FindButtonByID("btnEq").IsVisible = false;

            // A locked tank offers only the Unlock button and skips the upgrade setup.
            if(islocked)
            {
                FindButtonByID("btnUnlock").IsVisible = true;
                return;
            }

            FindButtonByID("btnUpgrade").IsVisible = true;

            // Equip is offered only for an unlocked tank that is not already the selected one.
            if(activePage!=theGame.PlayerData.SelectedTankIndex)
            {
                FindButtonByID("btnEq").IsVisible = true;
            }

            // Level 4 is the top level. At that level the button gets the disabled texture and
            // stops taking clicks, so the upgrade handler does not run.
            FindButtonByID("btnUpgrade").Texture=theGame.engineContent.FindTexureByID(theGame.PlayerData.Tanks[activePage].Level==4 ? "button_buydisabled" : "button_buy");
            FindButtonByID("btnUpgrade").IsEnabled = theGame.PlayerData.Tanks[activePage].Level==4 ? false:true;
        }

        public override void LoadContent()
        {
            texture_backgr=theGame.engineContent.FindTexureByID("menubackgr");
            texture_blank=theGame.engineContent.FindTexureByID("blank");
            texture_separator=theGame.engineContent.FindTexureByID("separator");
            texture_ubar=theGame.engineContent.FindTexureByID("ubar");

            // The sounds are fetched before the buttons are built because csnd is passed into the
            // button constructors.
            snd = theGame.engineContent.FindSoundById("snd_cash").SoundEffect;
            csnd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;


            // Close and Next are created at y 935 and moved by sa_open to y 635, the row where
            // Prev is placed directly.
            AddUIButtonComponent(new Engine.UI.Button("btnClose",
                                                      theGame,
                                                      new Rectangle(204, 935, 76, 77),
                                                      theGame.engineContent.FindTexureByID("button_close"),
                                                      null,
                                                      null,
                                                      new Rectangle(0, 0, 0, 0),
                                                      0.45f,
                                                      Color.White, Color.Black,
                                                      Alignment.Center,false,csnd));
            AddUIButtonComponent(new Engine.UI.Button("btnNext",
                                                      theGame,
                                                      new Rectangle(368, 935, 76, 77),
                                                      theGame.engineContent.FindTexureByID("button_next"),
                                                      null,
                                                      null,
                                                      new Rectangle(0, 0, 0, 0),
                                                      0.45f,
                                                      Color.White, Color.Black,
                                                      Alignment.Center,false,csnd));
            // 120*5+35 gives y 635, the same row where the animation leaves Close and Next.
            AddUIButtonComponent(new Engine.UI.Button("btnPrev",
                                                      theGame,
                                                      new Rectangle(35, 120*5+35, 76, 77),
                                                      theGame.engineContent.FindTexureByID("button_prev"),
                                                      null,
                                                      null,
                                                      new Rectangle(0, 0, 0, 0),
                                                      0.45f,
                                                      Color.White,Color.Black,
                                                      Alignment.Center,false,csnd));
            
            // Gives focus back to the window stored in Data when it is a BaseWindow. It then
            // removes this window from the game's list and disposes it, so nothing should use this
            // scene after that.
            FindButtonByID("btnClose").OnClick +=  delegate (object s, EventArgs e) 
                {
                    if (Data != null)
                        if (Data is BaseWindow)
                            (Data as BaseWindow).ActivateWindow();
                    theGame.Windows.Remove(this);
                    Dispose();
                };

            // The page changes before PrepareTank so the refresh uses the new index. Reaching page
            // 4 hides Next. Prev is always shown, since a page now lies behind.
            FindButtonByID("btnNext").OnClick +=  delegate (object s, EventArgs e) 
                {
                    activePage++;
                    PrepareTank();
                    if(activePage==4)
                        (s as Button).IsVisible=false;
                    FindButtonByID("btnPrev").IsVisible=true;
                };

            // Hidden here by default. Its visibility is set again from the starting page near the
            // end of LoadContent.
            FindButtonByID("btnPrev").IsVisible=false;
            FindButtonByID("btnPrev").OnClick +=  delegate (object s, EventArgs e) 
                {
                    // Mirrors Next: stepping back to page 0 hides Prev, and Next becomes visible
                    // again.
                    activePage--;
                    PrepareTank();
                    if(activePage==0)
                        (s as Button).IsVisible=false;
                    FindButtonByID("btnNext").IsVisible=true;
                };

            // EndPos keeps each button's own x and sets y to 635, so the animation moves the
            // buttons only vertically, up from their created y of 935.
            sa_open.Elements.Add(new AnimElement {Elemement = FindButtonByID("btnClose"),
                AnimationType = enumAnimType.atBottomToTop,
                Speed = 2800,
                StartPos = Vector2.Zero,
                EndPos = new Vector2(204, 120 * 5 + 35),
                IsDone = false});
            sa_open.Elements.Add(new AnimElement {Elemement = FindButtonByID("btnNext"),
                AnimationType = enumAnimType.atBottomToTop,
                Speed = 2800,
                StartPos = Vector2.Zero,
                EndPos = new Vector2(368, 120 * 5 + 35),
                IsDone = false});
            // When the animation ends, the flag is cleared so Update no longer advances sa_open.
            sa_open.OnAnimationComplete += delegate(object s, EventArgs e) {
                _isopenanimation = false;
                };

            // The Unlock button draws its own face through OnCustomDraw, including the current
            // tank's unlock price under the caption. It has no click sound; the cash sound plays
            // only on a successful purchase.
            AddUIButtonComponent(new Engine.UI.Button("btnUnlock",
                                                      theGame,
                                                      new Rectangle(170, 460, 136, 104),
                                                      theGame.engineContent.FindTexureByID("button_unlock"),
                                                      theGame.font,
                                                      theGame.gameSetting.Language.MSG_UNLOCKNOW,
                                                      new Rectangle(0, 5, 136, 20),
                                                      0.58f,
                                                      Color.Yellow, Color.Black,
                                                      Alignment.Center,true,null){Data="X"});

            Button b = FindButtonByID("btnUnlock");

            b.OnClick +=  delegate (object s, EventArgs e) 
                {
                    Button a=(Button)s;
                    // The purchase goes through only when the player's coins cover the price;
                    // otherwise the click does nothing. On success the tank is marked bought, set
                    // to upgrade level 1, and the price is taken off.
                    if(theGame.PlayerData.GetCoins()>=theGame.PlayerData.TankUnlockPrices[activePage])
                    {
                        theGame.PlaySound(snd);
                        theGame.PlayerData.TankUnlockStatus[activePage]=true;
                        theGame.PlayerData.Tanks[activePage].Level=1;
                        theGame.PlayerData.DecreaseCoins(theGame.PlayerData.TankUnlockPrices[activePage]);
                        // Saves and then reloads the player data before PrepareTank. PrepareTank
                        // then finds the tank unlocked and swaps Unlock for Upgrade and, if the
                        // tank is not selected, Equip.
                        theGame.PlayerData.SetData();
                        theGame.PlayerData.GetData();

                        PrepareTank();
                    }
                };

            b.OnCustomDraw +=  delegate (object s, EventArgs e) 
                {
                    Button a=(Button)s;

                    // Tints the face while it is touched, scaled by the button's alpha rate.
                    Color cl=a.IsTouching ? Color.Wheat : Color.White;

                    theGame.spriteBatch.Draw(a.Texture, a.Rectangle, cl*a.AlphaColorRate);
                    
                    // The caption is drawn twice, first in the shadow color at the shadow offset
                    // and then in the fore color, which gives a drop shadow.
                    DrawingTools.DrawString(theGame.spriteBatch, a.CapitionSpriteFont, a.Caption, 
                                            new Rectangle(a.Rectangle.Left + a.captionShadowPosition.Left, 
                                                          a.Rectangle.Top + a.captionShadowPosition.Top, 
                                                          a.captionShadowPosition.Width, 
                                                          a.captionShadowPosition.Height), 
                                                          a.Alignment, a.CaptionShadowColor, a.CaptionSize);
                    DrawingTools.DrawString(theGame.spriteBatch, a.CapitionSpriteFont, a.Caption, 
                                            new Rectangle(a.Rectangle.Left + a.CaptionPosition.Left, 
                                                          a.Rectangle.Top + a.CaptionPosition.Top, 
                                                          a.CaptionPosition.Width, 
                                                          a.CaptionPosition.Height), 
                                                          a.Alignment, a.CaptionForeColor, a.CaptionSize);
                    //Coins
                    theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(a.Rectangle.Left+10,a.Rectangle.Top+53), null, Color.White,
                                     0f, Vector2.Zero, 0.28f, SpriteEffects.None, 0);
                    // The price under the coin icon is also drawn shadow first, one pixel down and
                    // to the right. The format groups thousands and drops decimals, so 12500 shows
                    // as 12,500 in a culture that uses commas.
                    theGame.spriteBatch.DrawString(theGame.font,
                                       string.Format("{0:#,##0}", theGame.PlayerData.TankUnlockPrices[activePage]), new Vector2(a.Rectangle.Left+36,a.Rectangle.Top+53),
                                       a.CaptionShadowColor,
                                       0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                    theGame.spriteBatch.DrawString(theGame.font,
                                       string.Format("{0:#,##0}", theGame.PlayerData.TankUnlockPrices[activePage]), new Vector2(a.Rectangle.Left+35,a.Rectangle.Top+52),
                                       a.CaptionForeColor,
                                       0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                };

            // The upgrade button sits at y 180 (120*1+60). PrepareTank swaps its texture and
            // enables or disables it according to the tank level.
            AddUIButtonComponent(new Engine.UI.Button("btnUpgrade",
                                                      theGame,
                                                      new Rectangle(246, 120*1+60, 220, 75),
                                                      theGame.engineContent.FindTexureByID("button_buy"),
                                                      theGame.font,
                                                      theGame.gameSetting.Language.MSG_UNLOCKNOW,
                                                      new Rectangle(0, 5, 220, 75),
                                                      0.58f,
                                                      Color.Yellow, Color.Black,
                                                      Alignment.Center,true,null));

            b = FindButtonByID("btnUpgrade");

            b.OnClick +=  delegate (object s, EventArgs e) 
                {
                    // UpgradePrices is indexed by the current level, so going from level 1 to
                    // level 2 costs UpgradePrices[1]. The coins are checked and taken off before
                    // the level rises.
                    if(theGame.PlayerData.GetCoins()>=theGame.PlayerData.Tanks[activePage].UpgradePrices[theGame.PlayerData.Tanks[activePage].Level])
                    {
                        theGame.PlaySound(snd);

                        theGame.PlayerData.DecreaseCoins(theGame.PlayerData.Tanks[activePage].UpgradePrices[theGame.PlayerData.Tanks[activePage].Level]);
                        theGame.PlayerData.Tanks[activePage].Level++;
                        // Saves and reloads as for unlocking. PrepareTank then disables the button
                        // if the new level is 4.
                        theGame.PlayerData.SetData();
                        theGame.PlayerData.GetData();

                        PrepareTank();
                    }
                };

            b.OnCustomDraw +=  delegate (object s, EventArgs e) 
                {
                    // Levels up to 3 show the icon and the next price. From level 4 on, the same
                    // label is drawn with the max text in place of the icon and price.
                    if(theGame.PlayerData.Tanks[activePage].Level<=3)
                    {
                        Button a=(Button)s;

                        Color cl=a.IsTouching ? Color.Wheat : Color.White;

                        theGame.spriteBatch.Draw(a.Texture, a.Rectangle, cl*a.AlphaColorRate);

                        theGame.spriteBatch.DrawString(theGame.font,
                                        theGame.gameSetting.Language.MSG_UPGRADE,
                                        new Vector2(a.Rectangle.Left+40,a.Rectangle.Top+2),
                                        Color.Wheat,
                                        0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

                        theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(a.Rectangle.Left+50,a.Rectangle.Top+33), null, Color.White,
                                         0f, Vector2.Zero, 0.36f, SpriteEffects.None, 0);

                        // The price is cast to float before formatting. The pattern still prints
                        // it as a whole number with thousands groups.
                        theGame.spriteBatch.DrawString(theGame.font,
                                        string.Format("{0:#,##0}", (float)theGame.PlayerData.Tanks[activePage].UpgradePrices[theGame.PlayerData.Tanks[activePage].Level]),
                                        new Vector2(a.Rectangle.Left+88,a.Rectangle.Top+30),
                                        Color.Wheat,
                                        0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                        return ;
                    }

                    Button c=(Button)s;
                    Color c2=c.IsTouching ? Color.Wheat : Color.White;
                    theGame.spriteBatch.Draw(c.Texture, c.Rectangle, c2*c.AlphaColorRate);
                    theGame.spriteBatch.DrawString(theGame.font,
                                    theGame.gameSetting.Language.MSG_UPGRADE,
                                    new Vector2(c.Rectangle.Left+40,c.Rectangle.Top+2),
                                    Color.Wheat,
                                    0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);

                    theGame.spriteBatch.DrawString(theGame.font,
                                    theGame.gameSetting.Language.MSG_MAX,
                                    new Vector2(c.Rectangle.Left+88,c.Rectangle.Top+30),
                                    Color.Wheat,
                                    0f, Vector2.Zero, 0.9f, SpriteEffects.None, 0);
                };

            // EQUIP

            AddUIButtonComponent(new Engine.UI.Button("btnEq",
                                                      theGame,
                                                      new Rectangle(190, 440, 100, 100),
                                                      theGame.engineContent.FindTexureByID("button_level"),
                                                      theGame.font,
                                                      theGame.gameSetting.Language.MSG_EQUIP,
                                                      new Rectangle(0, 0, 100, 100),
                                                      0.6f,
                                                      Color.White, Color.Black,
                                                      Alignment.Center,false,csnd));

            
            // Marks the current page as the selected tank and saves it. PrepareTank then hides
            // Equip and switches the picture to the selected-tank texture.
            FindButtonByID("btnEq").OnClick +=  delegate (object s, EventArgs e) 
                {
                    theGame.PlayerData.SelectedTankIndex=activePage;
                    theGame.PlayerData.SetData();

                    PrepareTank();
                };

            // Sets the opening animation flag again each time content loads.
            _isopenanimation = true;

            // The shop opens on the equipped tank. PrepareTank is called only here because it
            // looks up btnUnlock, btnUpgrade and btnEq, which exist only after the calls above.
            activePage=theGame.PlayerData.SelectedTankIndex;
            PrepareTank();

            // Sets navigation visibility from the starting page, using the same end rules that the
            // Next and Prev handlers follow.
            if(activePage==0)
                FindButtonByID("btnPrev").IsVisible=false;
            else
                FindButtonByID("btnPrev").IsVisible=true;

            if(activePage==4)
                FindButtonByID("btnNext").IsVisible=false;
            else
                FindButtonByID("btnNext").IsVisible=true;
            
            base.LoadContent();
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            // The animation advances only until it completes, while base.Update still runs on
            // every frame.
            if (_isopenanimation)
            {
                sa_open.Update(gameTime);
            }
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime,SpriteBatch spriteBatch)
        {
            // One sprite batch covers the whole screen under the game's global transform,
            // including the buttons drawn by base.DrawScreen.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);



            spriteBatch.Draw(texture_backgr,Vector2.Zero, Color.White);

            // A blank texture at half alpha over the background dims it.
            spriteBatch.Draw(texture_blank,Vector2.Zero, Color.White*0.5f);

            //Name
            DrawingTools.DrawString(spriteBatch, theGame.font, _names[activePage], 
                                    new Rectangle(2, 42, 480, 30), 
                                    Alignment.Center, Color.Black, 0.9f);
            // The name is drawn in black 2 pixels lower and to the right first, so this white copy
            // gets a shadow.
            DrawingTools.DrawString(spriteBatch, theGame.font, _names[activePage], 
                                    new Rectangle(0, 40, 480, 30), 
                                    Alignment.Center, Color.White, 0.9f);

            //Small Tank Image
            spriteBatch.Draw(texture_tank, pos_texturetank, null, Color.White,
                             0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

            spriteBatch.Draw(texture_ubar,pos_ubar1, Color.White);
            spriteBatch.Draw(texture_ubar,pos_ubar2, Color.White);

            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_SPEED, 
                                    new Rectangle(48, 303, 100, 30), 
                                    Alignment.Left, Color.Yellow, 0.6f);
            // Speed is shown times 100 and cut to a whole number, so 0.456 prints as 45km.
            DrawingTools.DrawString(spriteBatch, theGame.font, ((int)(theGame.PlayerData.Tanks[activePage].Speed*100f)).ToString() + "km", 
                                    new Rectangle(319, 303, 100, 30), 
                                    Alignment.Right, Color.White, 0.6f);

            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_ARMOR, 
                                    new Rectangle(48, 343, 100, 30), 
                                    Alignment.Left, Color.Yellow, 0.6f);
            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Tanks[activePage].MaxLife.ToString() + "pw", 
                                    new Rectangle(319, 343, 100, 30), 
                                    Alignment.Right, Color.White, 0.6f);

            if(islocked)
            {
                string l=Methods.GetLevelDesc(theGame.PlayerData.TankUnlockLevel[activePage]);


                // An unlock level of 999 selects the coin-only message instead of the level
                // requirement.
                if(theGame.PlayerData.TankUnlockLevel[activePage]==999)
                {
                    // Character 10 is a line feed. It is replaced by a space so the message fits
                    // on one 30-pixel row, and it is drawn in black first as a shadow.
                    DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS.Replace(System.Convert.ToChar(10),' '), 
                                            new Rectangle(10, 410, 420, 30), 
                                            Alignment.Center, Color.Black, 0.7f);
                    DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS.Replace(System.Convert.ToChar(10),' '), 
                                            new Rectangle(9, 409, 420, 30), 
                                            Alignment.Center, Color.White, 0.7f);
                }
                else
                {
                    // The level requirement text fills the localized pattern with the description
                    // from GetLevelDesc, then gets the same line-feed replacement and shadow.
                    DrawingTools.DrawString(spriteBatch, theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL,l).Replace(System.Convert.ToChar(10),' '), 
                                            new Rectangle(10, 410, 420, 30), 
                                            Alignment.Center, Color.Black, 0.7f);
                    DrawingTools.DrawString(spriteBatch, theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL,l).Replace(System.Convert.ToChar(10),' '), 
                                            new Rectangle(9, 409, 420, 30), 
                                            Alignment.Center, Color.White, 0.7f);
                }
            }
            else
            {
                // An unlocked tank shows its upgrade level in large red text unless the level is
                // -1.
                if(theGame.PlayerData.Tanks[activePage].Level!=-1)
                {
                    DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Tanks[activePage].Level.ToString(), 
                                            new Rectangle(143, 220 - 73, 50, 160), 
                                            Alignment.Center, Color.Tomato, 1.0f);
                }
            }

            // The HUD info and then the base window's components are drawn before End closes the
            // batch opened above.
            theGame.Draw_HudInfo();

            base.DrawScreen(gameTime, spriteBatch);

            spriteBatch.End();
        }
    }
}
