/*
 * Runs a turret shop window that lists eight turrets on two pages of four rows each, where the
 * player can unlock, buy ammo for, upgrade and equip them. LoadContent fetches the art and sounds,
 * creates the close and paging buttons and the opening slide-in animation, then calls
 * PrepareTurrets. PrepareTurrets throws away every per-row button tagged with Data "X" and builds
 * a new set for the active page from the current PlayerData. Each row handler changes PlayerData,
 * calls SetData then GetData, and calls PrepareTurrets again so the buttons match the new values.
 * DrawScreen draws the rows for the same page, and Update drives the animation and opens the
 * teaching overlay once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Engine.UI;
using Engine.Window;
using Engine.Sprite;
using Microsoft.Xna.Framework.Input.Touch;
using Scenes.Shop;
using Microsoft.Xna.Framework.Audio;
using Engine;
using Engine.Helper;

namespace Scenes
{
    public class TurretShopSene : BaseWindow
    {
        /// <summary>
        /// Stays null until Update creates the TeachScene; once it is set, Update never creates a
        /// second overlay.
        /// </summary>
        private TeachScene tscene = null;

        private Texture2D texture_backgr;
        private Texture2D texture_separator;
        private Texture2D texture_blank;
        private Texture2D texture_hudcoin;
        private Texture2D texture_levelbar;
        private Texture2D texture_levelbare;
        private Texture2D texture_empty;
        private SoundEffect snd;
        private SoundEffect csnd;
        private SpriteFont font52;

        /// <summary>
        /// When true, the first Update pushes a TeachScene on top of this window and deactivates
        /// this window.
        /// </summary>
        public bool isteach;

        /// <summary>
        /// Turret index 0 to 7 picks the same turret here, in texture_turretsl, in _tnames and in
        /// the PlayerData turret arrays, so all of them need at least eight entries.
        /// </summary>
        private List<Texture2D> texture_turrets = new List<Texture2D>();
        /// <summary>
        /// Drawn only in the equipment strip at the top of DrawScreen, one entry per equipped slot.
        /// </summary>
        private List<Texture2D> texture_turretsl = new List<Texture2D>();

        /// <summary>
        /// Row titles drawn by DrawScreen, read by turret index.
        /// </summary>
        private string[] _tnames = new string[] {
            "Machine Gun","Machine Gun Twin","Rail Gun","Flamethrower","Cannon, M31","Cannon Twin","Rocket Launcher",
            "Rocket Launcher Twin" };

        /// <summary>
        /// Only 1 or 2 are ever set; page 1 shows turret indexes 0 to 3 and page 2 shows indexes 4
        /// to 7.
        /// </summary>
        private int activePage = 1;

        public TurretShopSene(GameEngine pTheGame, IServiceProvider pTheServiceProvider, bool pIsTeach)
            : base(pTheGame, pTheServiceProvider)
        {
            this.isteach = pIsTeach;
        }

        /// <summary>
        /// Slides the close and next buttons into place when the window opens.
        /// </summary>
        private ScreenAnimation sa_open = new ScreenAnimation();
        /// <summary>
        /// Update advances sa_open only while this is true; the animation's completion handler
        /// clears it.
        /// </summary>
        private bool _isopenanimation = true;

        public override void LoadContent()
        {
            // Texture and sound lookups are by ID, so a missing ID in the engine content gives
            // whatever FindTexureByID or FindSoundById returns for an unknown key.
            texture_backgr = theGame.engineContent.FindTexureByID("menubackgr");
            texture_blank = theGame.engineContent.FindTexureByID("blank");
            font52 = this.theGame.engineContent.FindSpriteFontByID("Impact_52");
            texture_separator = theGame.engineContent.FindTexureByID("separator");
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret1"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret2"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret3"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret4"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret5"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret6"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret7"));
            texture_turrets.Add(this.theGame.engineContent.FindTexureByID("turret8"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret1sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret2sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret3sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret4sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret5sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret6sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret7sl"));
            texture_turretsl.Add(this.theGame.engineContent.FindTexureByID("turret8sl"));
            texture_empty = theGame.engineContent.FindTexureByID("emptyslot");
            texture_levelbar = theGame.engineContent.FindTexureByID("levelbar");
            texture_levelbare = theGame.engineContent.FindTexureByID("levelbare");
            texture_hudcoin = theGame.engineContent.FindTexureByID("hud_coin");
            // snd is played on every purchase or upgrade; csnd is handed to the navigation and
            // equip buttons as their click sound.
            snd = theGame.engineContent.FindSoundById("snd_cash").SoundEffect;
            csnd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;
            // The close, next and prev buttons get no Data, so PrepareTurrets' purge of "X"
            // buttons never removes them.
            AddUIButtonComponent(new Button("btnClose", theGame, new Rectangle(204, 935, 76, 77),
                theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), .45f,
                Color.White, Color.Black, Alignment.Center, false, csnd));
            AddUIButtonComponent(new Button("btnNext", theGame, new Rectangle(368, 935, 76, 77),
                theGame.engineContent.FindTexureByID("button_next"), null, null, new Rectangle(0, 0, 0, 0), .45f,
                Color.White, Color.Black, Alignment.Center, false, csnd));
            AddUIButtonComponent(new Button("btnPrev", theGame, new Rectangle(35, 635, 76, 77),
                theGame.engineContent.FindTexureByID("button_prev"), null, null, new Rectangle(0, 0, 0, 0), .45f,
                Color.White, Color.Black, Alignment.Center, false, csnd));
            // Reactivates the window stored in Data when that window is a BaseWindow, then takes
            // this shop out of the game's window list and disposes it.
            FindButtonByID("btnClose").OnClick += delegate(Object s, EventArgs e)
            {
                if (this.Data != null && this.Data is BaseWindow)
                    ((this.Data as BaseWindow)).ActivateWindow();
                theGame.Windows.Remove(this);
                this.Dispose();
            };
            // Switches to page 2, rebuilds the row buttons for turrets 4 to 7, then hides itself
            // and shows btnPrev so only the button for the other page is visible.
            FindButtonByID("btnNext").OnClick += delegate(Object s, EventArgs e)
            {
                activePage = 2;
                PrepareTurrets();
                (s as Button).IsVisible = false;
                FindButtonByID("btnPrev").IsVisible = true;
            };
            // The window opens on page 1, so the back button starts hidden.
            FindButtonByID("btnPrev").IsVisible = false;
            // Mirror of btnNext: returns to page 1, rebuilds rows 0 to 3 and swaps which paging
            // button is visible.
            FindButtonByID("btnPrev").OnClick += delegate(Object s, EventArgs e)
            {
                activePage = 1;
                PrepareTurrets();
                (s as Button).IsVisible = false;
                FindButtonByID("btnNext").IsVisible = true;
            };
            // Both elements rise from the bottom at speed 2800 toward their end positions; btnPrev
            // is not animated because it starts hidden.
            this.sa_open.Elements.Add(new AnimElement()
            {
                Elemement = FindButtonByID("btnClose"),
                AnimationType = enumAnimType.atBottomToTop,
                Speed = 2800,
                StartPos = Vector2.Zero,
                EndPos = new Vector2(204, 635),
                IsDone = false,
            });
            this.sa_open.Elements.Add(new AnimElement()
            {
                Elemement = FindButtonByID("btnNext"),
                AnimationType = enumAnimType.atBottomToTop,
                Speed = 2800,
                StartPos = Vector2.Zero,
                EndPos = new Vector2(368, 635),
                IsDone = false,
            });
            // Fires once the animation reports completion, which stops Update from calling
            // sa_open.Update.
            this.sa_open.OnAnimationComplete += delegate(Object s, EventArgs e)
            {
                _isopenanimation = false;
            };
            // Builds the page 1 rows before base.LoadContent runs; the flag is set again here so
            // the open animation plays on every load.
            PrepareTurrets();
            _isopenanimation = true;
            base.LoadContent();
        }

        /// <summary>
        /// Rebuilds every per-row button for the active page, and is also called from each row
        /// handler after PlayerData changes.
        /// </summary>
        public void PrepareTurrets()
        {
            // Repeats full scans until one pass finds no "X" button; a removal during the forward
            // index scan can move a later entry into an index the scan has already passed, so a
            // later pass picks it up.
            Boolean found = true;
            while (found)
            {
                found = false;
                for (int i = 0; i < this.UIComponents.Count; i++)
                {
                    // Every UI component of this window is cast to Button, so only Button
                    // components can be added here.
                    Button b = (Button)this.UIComponents[i];
                    if (b.Data != null && b.Data.ToString() == "X")
                    {
                        found = true;
                        RemoveUIButtonComponent(b);
                        b.Dispose();
                    }
                }
            }
            // x is the row's base column and y the top of the first row; each row moves 130 pixels
            // down, matching the spacing in DrawScreen.
            int x = 150;
            int y = 60;
            int minturret=0;
            // minturret is the first turret index on the page, so the loop covers 0 to 3 on page 1
            // and 4 to 7 on page 2.
            if (activePage == 2)
                minturret = 4;
            for (int i = minturret; i < 4+minturret; i++ ){
                //Unlock status check
                bool unlocked = true;
                // unlocked ends true only when the turret's unlock level is above the player's
                // level and its unlock status is still false; for example, unlock level 10 with
                // player level 4 and status false keeps it true, and the row gets only the unlock
                // button.
                if (theGame.PlayerData.TurretUnlockLevel[i] <= theGame.PlayerData.Level)
                    unlocked = false;
                else
                    if (theGame.PlayerData.TurretUnlockStatus[i])
                        unlocked = false;
                // Unlocks a turret automatically once the player's level has reached its unlock
                // level: with player level 4, unlock level 4 and status false, the status is set,
                // Level 1 is written through td and the data is saved; on the next rebuild the
                // status is true so this step is skipped.
                if ((unlocked == false) && (theGame.PlayerData.TurretUnlockLevel[i] <= theGame.PlayerData.Level) && !theGame.PlayerData.TurretUnlockStatus[i])
                {
                    theGame.PlayerData.TurretUnlockStatus[i] = true;
                    unlocked = false;
                    TurretData td = theGame.PlayerData.Turrets[i];
                    td.Level = 1;
                    theGame.PlayerData.SetData();
                    theGame.PlayerData.GetData();
                }
                // Locked rows get only the coin unlock button; the ammo, upgrade and equip buttons
                // below are built only for rows that are not locked.
                if (unlocked)
                {
                    AddUIButtonComponent(new Button("btn_t" + i.ToString() + "_unlock", theGame,
                        new Rectangle(305, y + 10, 136, 104), theGame.engineContent.FindTexureByID("button_unlock"), this.font52,
                        theGame.gameSetting.Language.MSG_UNLOCKNOW, new Rectangle(0, 5, 136, 20), .58f, Color.Yellow,
                        Color.Black, Alignment.Center, true, null) { Data = "X", Data2 = i });

                    // Data2 holds the turret index, so the handler reads the price from
                    // TurretUnlockPrices; with too few coins the click does nothing.
                    FindButtonByID("btn_t" + i.ToString() + "_unlock").OnClick += delegate(Object s, EventArgs e)
                    {
                        Button b2 = (Button)(s);
                        TurretData t = theGame.PlayerData.Turrets[Convert.ToInt32((s as Button).Data2)];
                        if (theGame.PlayerData.GetCoins() >= theGame.PlayerData.TurretUnlockPrices[Convert.ToInt32((s as Button).Data2)])
                        {
                            theGame.PlaySound(snd);
                            // Marks the turret unlocked and gives it Level 1 before paying, saving
                            // and rebuilding the rows.
                            theGame.PlayerData.TurretUnlockStatus[Convert.ToInt32((s as Button).Data2)] = true;
                            t.Level = 1;
                            theGame.PlayerData.DecreaseCoins(theGame.PlayerData.TurretUnlockPrices[Convert.ToInt32((s as Button).Data2)]);
                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();
                            this.PrepareTurrets();
                        }
                    };
                    // Draws the unlock button by hand: the texture is tinted Wheat while it is
                    // being touched, the caption is drawn first in its shadow color and then in
                    // its fore color, and the price goes beside a scaled coin icon.
                    FindButtonByID("btn_t" + i.ToString() + "_unlock").OnCustomDraw += delegate(Object s, EventArgs e)
                    {
                        Button b2 = (Button)(s);
                        Color tTextureColor = b2.IsTouching == true ? Color.Wheat : Color.White;
                        theGame.spriteBatch.Draw(b2.Texture, b2.Rectangle, tTextureColor * b2.AlphaColorRate);

                        DrawingTools.DrawString(theGame.spriteBatch, b2.CapitionSpriteFont, b2.Caption,
                        new Rectangle(b2.Rectangle.Left + b2.captionShadowPosition.Left,
                            b2.Rectangle.Top + b2.captionShadowPosition.Top, b2.captionShadowPosition.Width, b2.captionShadowPosition.Height),
                            b2.Alignment, b2.CaptionShadowColor, b2.CaptionSize);

                        DrawingTools.DrawString(theGame.spriteBatch, b2.CapitionSpriteFont, b2.Caption,
                            new Rectangle(b2.Rectangle.Left + b2.CaptionPosition.Left,
                                b2.Rectangle.Top + b2.CaptionPosition.Top, b2.CaptionPosition.Width, b2.CaptionPosition.Height),
                                b2.Alignment, b2.CaptionForeColor, b2.CaptionSize);

                        //Draw Coin Logo
                        theGame.spriteBatch.Draw(texture_hudcoin, new Vector2(b2.Rectangle.Left + 10, b2.Rectangle.Top + 53), null,
                            Color.White, 0f, Vector2.Zero, 0.28f, SpriteEffects.None, 0);

                        //Draw 3D Coin Text
                        theGame.spriteBatch.DrawString(font52,
                            string.Format("{0:#,##0}",
                            theGame.PlayerData.TurretUnlockPrices[Convert.ToInt32((b2.Data2))]),
                                new Vector2(b2.Rectangle.Left + 36, b2.Rectangle.Top + 53), b2.CaptionShadowColor,
                                    0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                        // The price is drawn a second time one pixel up and left of the shadow
                        // copy to give the raised text effect.
                        theGame.spriteBatch.DrawString(font52,
                            string.Format("{0:#,##0}",
                            theGame.PlayerData.TurretUnlockPrices[Convert.ToInt32((b2.Data2))]),
                                new Vector2(b2.Rectangle.Left + 35, b2.Rectangle.Top + 52), b2.CaptionForeColor,
                                    0f, Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                    };
                }
                else
                {
                    // The ammo button uses the disabled texture and is disabled when Amount is -1,
                    // which DrawScreen shows as "---".
                    AddUIButtonComponent(new Button("btn_t" + i.ToString() + "_ammo", theGame,
                        new Rectangle(x - 20, y + 55, 135, 46), theGame.engineContent.FindTexureByID(
                            theGame.PlayerData.Turrets[i].Amount > -1 ? "button_buy" : "button_buydisabled"), this.font52,
                        "", new Rectangle(0, 5, 136, 20), .62f, theGame.PlayerData.Turrets[i].Amount > -1 ? Color.Yellow : Color.Wheat,
                        Color.Black, Alignment.Center, true, null)
                    { Data = "X", Data2 = i, IsEnabled = theGame.PlayerData.Turrets[i].Amount > -1 });
                    Button bAmmo = FindButtonByID("btn_t" + i.ToString() + "_ammo");
                    // Ammo is capped at 500, so a full stock also disables the button and shows
                    // the MAX text instead of a price.
                    if (theGame.PlayerData.Turrets[i].Amount >= 500)
                    {
                        bAmmo.IsEnabled = false;
                        bAmmo.Texture = theGame.engineContent.FindTexureByID("button_buydisabled");
                    }
                    bAmmo.OnClick += delegate(Object s, EventArgs e)
                    {
                        Button b = (Button)s;
                        int tindex = Convert.ToInt32(b.Data2);
                        TurretData t = theGame.PlayerData.Turrets[tindex];
                        // Ammo price grows with the turret index: (index + 1) * 75, so turret 0
                        // costs 75 and turret 7 costs 600.
                        if (theGame.PlayerData.GetCoins() >= ((tindex + 1) * 75))
                        {
                            theGame.PlaySound(snd);
                            // Each purchase adds 20 rounds; a stock of 490 would reach 510, so it
                            // is clamped back to 500.
                            t.Amount += 20;
                            if (t.Amount > 500)
                                t.Amount = 500;
                            theGame.PlayerData.DecreaseCoins(((tindex + 1) * 75));
                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();
                            this.PrepareTurrets();
                        }
                    };
                    bAmmo.OnCustomDraw += delegate(Object s, EventArgs e)
                    {
                        Button b = (Button)(s);
                        Color tTextureColor = b.IsTouching == true ? Color.Wheat : Color.White;
                        theGame.spriteBatch.Draw(b.Texture, b.Rectangle, tTextureColor * b.AlphaColorRate);

                        //Draw Text
                        theGame.spriteBatch.DrawString(font52, theGame.gameSetting.Language.MSG_BUYAMMO,
                            new Vector2(b.Rectangle.Left + 30, b.Rectangle.Top + 2), Color.Wheat, 0f, Vector2.Zero, 0.4f,
                                SpriteEffects.None, 0);

                        if (b.IsEnabled)
                        {
                            //Draw Coin Logo
                            theGame.spriteBatch.Draw(texture_hudcoin, new Vector2(b.Rectangle.Left + 34, b.Rectangle.Top + 23), null,
                                Color.White, 0f, Vector2.Zero, 0.24f, SpriteEffects.None, 0);

                            //Draw 3D Text
                            theGame.spriteBatch.DrawString(font52, string.Format("{0:#,##0}", ((Convert.ToInt32(b.Data2) + 1) * 75)),
                                    new Vector2(b.Rectangle.Left + 60, b.Rectangle.Top + 20), Color.Wheat, 0f,
                                        Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                        }
                        else
                        {
                            //Draw 3D Text
                            theGame.spriteBatch.DrawString(font52, theGame.gameSetting.Language.MSG_MAX,
                                    new Vector2(b.Rectangle.Left + 60, b.Rectangle.Top + 20), Color.Wheat, 0f,
                                        Vector2.Zero, 0.62f, SpriteEffects.None, 0);
                        }
                    };

                    // Upgrades stay enabled while Level is 5 or lower, which lets a turret reach
                    // Level 6, the count of bars drawn in DrawScreen.
                    AddUIButtonComponent(new Button("btn_t" + i.ToString() + "_upgrade", theGame,
                        new Rectangle(x + 115, y + 55, 135, 46), theGame.engineContent.FindTexureByID(
                            theGame.PlayerData.Turrets[i].Level <= 5 ? "button_buy" : "button_buydisabled"), this.font52, "",
                            new Rectangle(0, 0, 0, 0), .38f, Color.Yellow, Color.Black, Alignment.Center, true, null)
                    { Data = "X", Data2 = i, IsEnabled = theGame.PlayerData.Turrets[i].Level <= 5 });
                    // bAmmo is reused here to hold the upgrade button.
                    bAmmo = FindButtonByID("btn_t" + i.ToString() + "_upgrade");
                    bAmmo.OnClick += delegate(Object s, EventArgs e)
                    {
                        Button b = (Button)s;
                        TurretData t = theGame.PlayerData.Turrets[Convert.ToInt32(b.Data2)];
                        // The price is read from UpgradePrices at the current Level before the
                        // increment, so a Level 2 turret pays UpgradePrices[2] and becomes Level
                        // 3; UpdateLevel then gets the new level.
                        if (theGame.PlayerData.GetCoins() >= t.UpgradePrices[t.Level])
                        {
                            theGame.PlaySound(snd);
                            theGame.PlayerData.DecreaseCoins(t.UpgradePrices[t.Level]);
                            t.Level += 1;
                            t.UpdateLevel(t.Level);
                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();
                            this.PrepareTurrets();
                        }
                    };
                    bAmmo.OnCustomDraw += delegate(Object s, EventArgs e)
                    {
                        Button b = (Button)(s);
                        Color tTextureColor = b.IsTouching == true ? Color.Wheat : Color.White;
                        theGame.spriteBatch.Draw(b.Texture, b.Rectangle, tTextureColor * b.AlphaColorRate);
                        //Draw Text
                        theGame.spriteBatch.DrawString(font52, theGame.gameSetting.Language.MSG_UPGRADE,
                            new Vector2(b.Rectangle.Left + 30, b.Rectangle.Top + 2), Color.Wheat, 0f, Vector2.Zero, 0.4f,
                                SpriteEffects.None, 0);

                        // Uses the same Level 5 limit as the button's enabled state to choose
                        // between the next price and the MAX text.
                        if (theGame.PlayerData.Turrets[Convert.ToInt32(b.Data2)].Level <= 5)
                        {
                            //Draw Coin Logo
                            theGame.spriteBatch.Draw(texture_hudcoin, new Vector2(b.Rectangle.Left + 34, b.Rectangle.Top + 23), null,
                                Color.White, 0f, Vector2.Zero, 0.24f, SpriteEffects.None, 0);

                            //Draw 3D Text
                            theGame.spriteBatch.DrawString(font52, string.Format("{0:#,##0}",
                                theGame.PlayerData.Turrets[Convert.ToInt32(b.Data2)].UpgradePrices[theGame.PlayerData.Turrets[Convert.ToInt32(b.Data2)].Level]),
                                    new Vector2(b.Rectangle.Left + 60, b.Rectangle.Top + 20), Color.Wheat, 0f,
                                        Vector2.Zero, 0.63f, SpriteEffects.None, 0);
                        }
                        else
                        {
                            //Draw 3D Text
                            theGame.spriteBatch.DrawString(font52, theGame.gameSetting.Language.MSG_MAX,
                                    new Vector2(b.Rectangle.Left + 60, b.Rectangle.Top + 20), Color.Wheat, 0f,
                                        Vector2.Zero, 0.63f, SpriteEffects.None, 0);
                        }
                    };

                    // Turret 0 gets no equip button and is always drawn in the first equipment
                    // slot; turrets 1 to 7 can fill the second and third slots.
                    if (i > 0) //first turret have no equip
                    {
                        // The texture and caption depend on whether this turret already sits in
                        // the second or third slot, showing remove when it does and equip when it
                        // does not.
                        AddUIButtonComponent(new Button("btn_t" + i.ToString() + "_eq", theGame,
                        new Rectangle(x + 252, y + 50, 63, 63), (theGame.PlayerData.SelectedTurretSecondIndex == i) ||
                            (theGame.PlayerData.SelectedTurretThirdIndex == i) ? theGame.engineContent.FindTexureByID("button_remove"
                                ) : theGame.engineContent.FindTexureByID("button_level"), this.font52,
                        (theGame.PlayerData.SelectedTurretSecondIndex == i || theGame.PlayerData.SelectedTurretThirdIndex == i) ?
                             theGame.gameSetting.Language.MSG_REMOVE : theGame.gameSetting.Language.MSG_EQUIP
                        , new Rectangle(0, 0,63,63), .38f, Color.Yellow,
                        Color.Black, Alignment.Center, false, csnd) { Data = "X", Data2 = i });
                        FindButtonByID("btn_t" + i.ToString() + "_eq").OnClick += delegate(Object s, EventArgs e)
                        {
                            int theturretindex = Convert.ToInt32((s as Button).Data2);
                            // The caption set when the button was built decides the action, so
                            // equip and remove swap only after PrepareTurrets rebuilds the button.
                            if ((s as Button).Caption == theGame.gameSetting.Language.MSG_EQUIP)
                            {
                                // Equipping fills the second slot first, then the third; when both
                                // are taken the new turret replaces the one in the second slot.
                                if (theGame.PlayerData.SelectedTurretSecondIndex == -1)
                                {
                                    theGame.PlayerData.SelectedTurretSecondIndex = theturretindex;
                                }
                                else
                                {
                                    if (theGame.PlayerData.SelectedTurretThirdIndex == -1)
                                        theGame.PlayerData.SelectedTurretThirdIndex = theturretindex;
                                    else
                                        theGame.PlayerData.SelectedTurretSecondIndex = theturretindex;
                                }
                            }
                            else
                            {
                                // Removing clears whichever slot holds this turret, and -1 marks
                                // an empty slot.
                                if (theGame.PlayerData.SelectedTurretSecondIndex == theturretindex)
                                    theGame.PlayerData.SelectedTurretSecondIndex = -1;
                                else if (theGame.PlayerData.SelectedTurretThirdIndex == theturretindex)
                                    theGame.PlayerData.SelectedTurretThirdIndex = -1;
                                // Keeps slots packed: if the second slot was cleared while the
                                // third is filled, the third moves down, so second 3 and third 5,
                                // after removing 3, become second 5 and third -1.
                                if ((theGame.PlayerData.SelectedTurretThirdIndex != -1) && (theGame.PlayerData.SelectedTurretSecondIndex == -1))
                                {
                                    theGame.PlayerData.SelectedTurretSecondIndex = theGame.PlayerData.SelectedTurretThirdIndex;
                                    theGame.PlayerData.SelectedTurretThirdIndex = -1;
                                }
                            }
                            // Saves with SetData, reloads with GetData, then rebuilds so the new
                            // buttons read the updated slot indexes.
                            theGame.PlayerData.SetData();
                            theGame.PlayerData.GetData();
                            this.PrepareTurrets();
                        };
                    }
                }
                // Advances to the next row; four rows per page take 520 pixels.
                y += 130;
            }
            
        }
        

        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            // Steps the opening animation only until its completion handler clears the flag.
            if (_isopenanimation)
                sa_open.Update(gameTime);
            // The tscene check keeps this to one TeachScene; it gets this window as its parent and
            // this window is deactivated while the overlay runs.
            if (isteach && (tscene == null)) 
            {
                tscene = new TeachScene(this.theGame, this.theServiceProvide, this);
                theGame.Windows.Add(tscene);
                this.DeactivateWindow(true);
            }
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Immediate sort mode draws each call in order, and globalTransformation scales
            // everything in this batch, including whatever base.DrawScreen draws below.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);

            //Draw Background
            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White);
            // The blank texture is drawn over the background at half alpha.
            spriteBatch.Draw(texture_blank, Vector2.Zero, Color.White*.5f);

            //Draw Others
            int minturret = 0;
            // Picks the same four turret indexes as PrepareTurrets so the drawn rows line up with
            // the buttons built for them.
            if (activePage == 2)
                minturret = 4;
            int x = 10;
            int y = 70;
            for (int i = minturret; i < 4+minturret; i++ )
            {
                //Draw Name
                spriteBatch.DrawString(font52, _tnames[i],new Vector2(142, y + 7), Color.Black, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(font52, _tnames[i], new Vector2(140, y + 5), Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                //Draw Image
                spriteBatch.Draw(texture_turrets[i], new Vector2(x, y), null,
                    Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                //Draw Amount
                if (theGame.PlayerData.Turrets[i].Amount == -1)
                {
                    // An Amount of -1 is shown as a black "---" instead of a number.
                    DrawingTools.DrawString(spriteBatch, font52, @"---", new Rectangle(x + 84 , y + 75, 30, 20), Alignment.Center, Color.Black,.76f);
                }
                else
                {
                    // The count is drawn in white one pixel down and right of the black copy drawn
                    // next, giving it a light shadow.
                    DrawingTools.DrawString(spriteBatch, font52, theGame.PlayerData.Turrets[i].Amount.ToString(), new Rectangle(x + 85, y + 76, 30, 20), Alignment.Center, Color.White,.76f);
                    DrawingTools.DrawString(spriteBatch, font52, theGame.PlayerData.Turrets[i].Amount.ToString(), new Rectangle(x + 84, y + 75, 30, 20), Alignment.Center,Color.Black,.76f);
                }
                //Draw Separator
                if (((i != 7) && (i != 3)))
                {
                    // Separators go between rows only, so the last row on each page, index 3 or 7,
                    // has none.
                    spriteBatch.Draw(texture_separator, new Vector2(10, y + 123-7), Color.White);
                }
                //Unlock status check
                bool unlocked = true;
                // Same lock test as PrepareTurrets; only locked rows get the unlock hint text.
                if (theGame.PlayerData.TurretUnlockLevel[i] <= theGame.PlayerData.Level)
                    unlocked = false;
                else
                    if (theGame.PlayerData.TurretUnlockStatus[i])
                        unlocked = false;
                if (unlocked)
                {
                    string ls = Engine.Helper.Methods.GetLevelDesc(theGame.PlayerData.TurretUnlockLevel[i]);
                    // A TurretUnlockLevel of 999 shows the coins-only unlock message; any other
                    // value is turned into text by GetLevelDesc and put into the level message.
                    if (theGame.PlayerData.TurretUnlockLevel[i] == 999)
                    {
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(x + 140, y + 40), Color.Black, 0f, Vector2.Zero, .6f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(theGame.font, theGame.gameSetting.Language.MSG_UNLOCKCOINS, new Vector2(x + 138, y + 38), Color.White, 0f, Vector2.Zero, .6f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, ls)
                            , new Vector2(x + 140, y + 40), Color.Black, 0f, Vector2.Zero, .6f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(theGame.font, string.Format(theGame.gameSetting.Language.MSG_UNLOCKLEVEL, ls)
                            , new Vector2(x + 138, y + 38), Color.White, 0f, Vector2.Zero, .6f, SpriteEffects.None, 0f);
                    }
                }
                //Draw Level
                for (int j=0;j<6;j++)
                {
                    // Six empty bars mark the level scale, each 12 pixels apart starting at x 335.
                    spriteBatch.Draw(texture_levelbare, new Vector2(j * 12 + 335, y + 10), null,Color.White*.8f, 
                        0f, Vector2.Zero, .3f, SpriteEffects.None, 0);
                }
                // Filled bars are drawn over the empty ones, one per level, so a Level 3 turret
                // shows three filled bars and three empty ones.
                for (int j = 0; j < theGame.PlayerData.Turrets[i].Level; j++)
                {
                    spriteBatch.Draw(texture_levelbar, new Vector2(j * 12+335, y + 10), null,Color.White, 
                        0f, Vector2.Zero, .3f, SpriteEffects.None, 0);
                }
                y += 130;
            }
            // Draw Equipments
            spriteBatch.Draw(texture_turretsl[0], new Rectangle(295, 4, 50, 50), Color.White);
            // The three slots sit at x 295, 350 and 405; the first always shows turret 0 and the
            // others show the equipped turret or the empty-slot texture when their index is -1.
            if (theGame.PlayerData.SelectedTurretSecondIndex != -1)
            {
                spriteBatch.Draw(texture_turretsl[theGame.PlayerData.SelectedTurretSecondIndex], new Rectangle(350, 4, 50, 50), Color.White);
            }
            else
                spriteBatch.Draw(texture_empty, new Rectangle(350, 4, 50, 50), Color.White);
            if (theGame.PlayerData.SelectedTurretThirdIndex != -1)
            {
                spriteBatch.Draw(texture_turretsl[theGame.PlayerData.SelectedTurretThirdIndex], new Rectangle(405, 4, 50, 50), Color.White);
            }
            else
                spriteBatch.Draw(texture_empty, new Rectangle(405, 4, 50, 50), Color.White);

            // Draws the shared HUD on top of the rows before the buttons are drawn.
            theGame.Draw_HudInfo();
            // Runs before spriteBatch.End so anything the base window draws goes into this batch
            // with the same transform.
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }

        /// <summary>
        /// Adds nothing to the base disposal; the loaded textures and sounds come from the engine's
        /// content lookups and are not released here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
