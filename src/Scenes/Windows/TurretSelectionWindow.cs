/*
 * Builds an in-game side panel where the player switches among up to three turrets, uses
 * consumable bomb and extra items, and buys one of two helpers with coins. Open stores the player
 * and scene, rebuilds the item buttons through PrepareElements and starts the slide-in. Close
 * starts the slide-out, whose completion handler (wired in LoadContent) hides and disables the
 * window. PrepareElements relies on the turret buttons that LoadContent creates. Update advances
 * whichever animation is running and refreshes the helper buttons every frame, and DrawScreen
 * draws turret counts only while no animation runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Engine.UI;
using Scenes.Windows;
using Engine;
using Engine.Window;
using Engine.Sprite;
using Engine.Objects.Player;
using Engine.Objects;

namespace Scenes.Windows
{
    /// <summary>
    /// Window whose buttons come in two groups: fixed turret and helper buttons made once in
    /// LoadContent, and item buttons tagged with Data "X" that PrepareElements tears down and
    /// recreates.
    /// </summary>
    public class TurretSelectionWindow : BaseWindow
    {
        Vector2 pos = new Vector2(800 / 2, 220 / 2);
        private WorldScene theScene;
        /// <summary>
        /// sa_open and sa_close get their elements from PrepareElements(true), and Update drives
        /// them one frame at a time while the matching flag is set.
        /// </summary>
        ScreenAnimation sa_open = new ScreenAnimation();
        ScreenAnimation sa_close = new ScreenAnimation();
        /// <summary>
        /// Open sets the open flag and clears the close flag, and Close does the reverse, so at
        /// most one of them is true after either call; Update checks the open flag first.
        /// </summary>
        private Boolean _isopenanimation, _iscloseanimation;
        private Button btnTanya;
        private Button btnJeep;
        /// <summary>
        /// Tint that marks the selected turret or item; unselected buttons go back to white at
        /// alpha 0.7.
        /// </summary>
        Color selColor = Color.Tomato;
        /// <summary>
        /// Click sound for the item buttons built in PrepareElements; LoadContent looks up the same
        /// id again for the fixed buttons.
        /// </summary>
        private SoundEffect snd;
        Player player;
        public TurretSelectionWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider)
            : base(pTheGame, pTheServiceProvider)
        {
            snd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;
        }

        /// <summary>
        /// Needs a player and scene because the item and turret click handlers and Update read them
        /// through these fields.
        /// </summary>
        public void Open(Player pPlayer, WorldScene pTheScene)
        {
            theScene = pTheScene;
            player = pPlayer;
            // The item list is rebuilt on every Open, even when a slide-in is already running, so
            // the counts shown always match PlayerData.
            PrepareElements(true);

            // A second Open during the slide-in does not restart the animation; otherwise it
            // rewinds sa_open and makes the window visible, updatable and enabled.
            if (!_isopenanimation)
            {
                sa_open.Reset();
                _iscloseanimation = false;
                _isopenanimation = true;
                IsVisible = true;
                IsDoUpdate = true;
                IsEnabled = true;
            }
        }

        public void Close()
        {
            // The window stays visible during the slide-out; the sa_close completion handler from
            // LoadContent hides it.
            if (!_iscloseanimation)
            {
                sa_close.Reset();
                _isopenanimation = false;
                _iscloseanimation = true;
            }
        }

        /// <summary>
        /// Returns every item button to its unselected look without touching the turret or helper
        /// buttons.
        /// </summary>
        private void ResetSelection()
        {
            for (int i = 0; i < UIComponents.Count; i++)
            {
                // The cast assumes every entry in UIComponents is a Button.
                Button t = (Button)UIComponents[i];
                // Only PrepareElements sets Data to "X"; the fixed buttons from LoadContent set no
                // Data, so they are skipped here.
                if ((t.Data != null) && (t.Data.ToString() == "X"))
                {
                    t.AlphaColorRate = 0.7f;
                    t.TextureColor = Color.White;
                }
            }
        }

        /// <summary>
        /// The nested checks follow LoadContent, where btnTurret3 is created only inside the
        /// btnTurret2 branch; btnTurret1 is always created there.
        /// </summary>
        public void ResetTurretSelection()
        {
            FindButtonByID("btnTurret1").AlphaColorRate = 0.7f;
            FindButtonByID("btnTurret1").TextureColor = Color.White;
            if (FindButtonByID("btnTurret2") != null)
            {
                FindButtonByID("btnTurret2").AlphaColorRate = 0.7f;
                FindButtonByID("btnTurret2").TextureColor = Color.White;
                if (FindButtonByID("btnTurret3") != null)
                {
                    FindButtonByID("btnTurret3").AlphaColorRate = 0.7f;
                    FindButtonByID("btnTurret3").TextureColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Recreates the item buttons from PlayerData and re-highlights the current turret. With
        /// pIsAnimated it also rebuilds both slide animations; without it the buttons are placed
        /// straight at their final x.
        /// </summary>
        public void PrepareElements(Boolean pIsAnimated)
        {
            #region Remove Buton Elements
            // Collects the new item buttons so the animation setup below can target them.
            List<Button> _Components = new List<Button>();
            Boolean found = true;
            // Removing while walking forward shifts the next button into the current index, so
            // that button is skipped for this pass. For example, with tagged buttons at 3 and 4,
            // removing 3 moves 4 to 3 and i moves on to 4. The outer loop repeats passes until one
            // removes nothing.
            while (found)
            {
                found = false;
                for (int i = 0; i < UIComponents.Count; i++)
                {
                    Button t = (Button)UIComponents[i];
                    if ((t.Data != null) && (t.Data.ToString() == "X"))
                    {
                        found = true;
                        RemoveUIButtonComponent(t);
                        // Removed buttons are disposed because each rebuild makes fresh ones.
                        t.Dispose();
                    }
                }
            }
            #endregion

            // The buttons are drawn at PosX - 85. When animated that is x = -84, off to the left,
            // and the open animation carries them to x = 1. Without animation PosX is 1 + 85 = 86,
            // so they land at x = 1 directly.
            int PosX = 1;
            if (!pIsAnimated)
            {
                PosX += (800 - 715);
            }
            // Rows start at y 60 and step by 75, giving the six slots 60, 135, 210, 285, 360 and
            // 435.
            int PosY = 60;
            // selIndex counts buttons across both bombs and extras, so the six slots are shared
            // between them.
            int selIndex = 0;
            #region Bombs
            for (int i = 0; i < theGame.PlayerData.Bombs.Count; i++)
            {
                if (theGame.PlayerData.Bombs[i] > 0)
                {
                    // The break only leaves the bombs loop; the extras loop then hits the same
                    // limit on its first owned item and stops too.
                    if (selIndex >= 6)
                        break;
                    // The caption shows the remaining count, and the texture id is one-based
                    // (index 0 uses "bomb1"). Data2 keeps the Bombs index for the click handler.
                    _Components.Add(AddUIButtonComponent(new Button("btnitemb" + i.ToString(), theGame, new Rectangle(PosX - 85, PosY, 70, 64), theGame.engineContent.FindTexureByID("bomb" + (i + 1).ToString()), theGame.font, theGame.PlayerData.Bombs[i].ToString(), new Rectangle(46, 38, 25, 20), 0.46f, Color.Black, Color.Transparent, Alignment.Center, false, snd) { Data = "X", Data2 = i, AlphaColorRate = 0.7f }));

                    // Indices 0, 3 and 6 are toggled rather than used at once, and the scene
                    // stores the toggled one as selectedItemInx, one-based. A rebuild
                    // re-highlights it; for example, i = 3 lights up when selectedItemInx is 4.
                    switch (i)
                    {
                        case 0:
                        case 3:
                        case 6:
                            if (i + 1 == theScene.selectedItemInx)
                            {
                                FindButtonByID("btnitemb" + i.ToString()).AlphaColorRate = 1;
                                FindButtonByID("btnitemb" + i.ToString()).TextureColor = selColor;
                            }
                            break;
                        default:
                            break;
                    }

                    FindButtonByID("btnitemb" + i.ToString()).OnClick += new EventHandler((object s, EventArgs e) =>
                    {
                        // The index comes from the sender's Data2, not from the loop variable.
                        Int32 theid = Convert.ToInt32((s as Button).Data2);
                        switch (theid)
                        {
                            case 0:
                            case 3:
                            case 6:
                                // Clicking the highlighted toggle bomb again clears the selection
                                // and hides the bomb area.
                                if (theScene.selectedItemInx == theid + 1)
                                {
                                    theScene.selectedItemInx = -1;
                                    theScene.isShowBombArea = false;
                                    ResetSelection();
                                }
                                else
                                {
                                    // Selecting shows the bomb area. ResetSelection clears any
                                    // other highlight before this button is lit. This branch
                                    // leaves the Bombs count as it is.
                                    theScene.selectedItemInx = theid + 1;
                                    theScene.isShowBombArea = true;
                                    ResetSelection();
                                    (s as Button).AlphaColorRate = 1;
                                    (s as Button).TextureColor = selColor;
                                }
                                break;
                            default:
                                {
                                    // Every other index is used immediately. selectedItemInx is
                                    // still overwritten with the one-based index and the bomb area
                                    // is hidden, so any toggled selection is dropped.
                                    theScene.selectedItemInx = theid + 1;
                                    theScene.isShowBombArea = false;
                                    ResetSelection();

                                    // Index 2 drops a mine at the player's x, converted from
                                    // physics units to display units, at y 590.
                                    if (theid == 2)
                                        theScene.AddGameObject(new ItemMine(theGame, theScene.world, theScene, new Vector2(FarseerPhysics.ConvertUnits.ToDisplayUnits(theScene.player.body.Position.X), 590)));
                                    else if (theid == 5)
                                    {
                                        // Index 5 needs a target. If there is none, the handler
                                        // returns before the count is reduced, but the selection
                                        // changes above have already happened.
                                        GameObject g = ItemRocket.GetTargetObject(theScene);
                                        if (g != null)
                                        {
                                            // Any other index creates an ItemBomb with the
                                            // one-based index stored in selectedItemInx.
                                            theScene.AddGameObject(new ItemRocket(theGame, theScene.world, theScene, g));
                                        }
                                        else
                                            return;
                                    }
                                    else
                                        theScene.AddGameObject(new ItemBomb(theGame, theScene.world, theScene, theScene.selectedItemInx, Vector2.Zero));

                                    // Using the last one rebuilds the panel without animation, so
                                    // the button disappears and the buttons below move up a slot.
                                    // Otherwise only the caption is updated.
                                    theGame.PlayerData.Bombs[theid]--;
                                    if (theGame.PlayerData.Bombs[theid] <= 0)
                                    {
                                        PrepareElements(false);
                                    }
                                    else
                                    {
                                        (s as Button).Caption = theGame.PlayerData.Bombs[theid].ToString();
                                    }
                                    break;
                                }
                        }
                    });
                    selIndex++;
                    PosY += 75;
                }
            }
            #endregion

            #region Extra
            // Extras use the same slot layout, caps and tagging as bombs, with one-based texture
            // ids "extra1", "extra2" and so on.
            for (int i = 0; i < theGame.PlayerData.Others.Count; i++)
            {
                if (theGame.PlayerData.Others[i] > 0)
                {
                    if (selIndex >= 6)
                        break;
                    _Components.Add(AddUIButtonComponent(new Button("btnitemo" + i.ToString(), theGame, new Rectangle(PosX - 85, PosY, 70, 64), theGame.engineContent.FindTexureByID("extra" + (i + 1).ToString()), theGame.font, theGame.PlayerData.Others[i].ToString(), new Rectangle(46, 38, 25, 20), 0.46f, Color.Black, Color.Transparent, Alignment.Center, false, snd) { Data = "X", Data2 = i, AlphaColorRate = 0.7f }));
                    FindButtonByID("btnitemo" + i.ToString()).OnClick += new EventHandler((object s, EventArgs e) =>
                    {
                        Int32 theid = Convert.ToInt32((s as Button).Data2);
                        // Each index maps to one ExtraMode plus a value passed to ActivateExtra;
                        // any other index only triggers the rebuild. The handler does not change
                        // Others itself. It rebuilds the list afterwards without animation.
                        switch (theid)
                        {
                            case 0:
                                theScene.ActivateExtra(ExtraMode.emDoublePower, 40);
                                break;
                            case 1:
                                theScene.ActivateExtra(ExtraMode.emShield, 50);
                                break;
                            case 2:
                                theScene.ActivateExtra(ExtraMode.emDrill, 60);
                                break;
                            case 3:
                                theScene.ActivateExtra(ExtraMode.emWolf, 40);
                                break;
                        }
                        PrepareElements(false);
                    });

                    PosY += 75;
                    selIndex++;
                }
            }
            #endregion

            // Clears every turret highlight, then lights the button whose turret reference matches
            // player.Turret. The nesting mirrors how LoadContent creates turret buttons 2 and 3.
            ResetTurretSelection();
            if (player.Turret == player.turret1)
            {
                FindButtonByID("btnTurret1").AlphaColorRate = 1;
                FindButtonByID("btnTurret1").TextureColor = selColor;
            }
            else if (player.turret2 != null)
            {
                if (player.Turret == player.turret2)
                {
                    FindButtonByID("btnTurret2").AlphaColorRate = 1;
                    FindButtonByID("btnTurret2").TextureColor = selColor;
                }
                else if (player.turret3 != null)
                {
                    if (player.Turret == player.turret3)
                    {
                        FindButtonByID("btnTurret3").AlphaColorRate = 1;
                        FindButtonByID("btnTurret3").TextureColor = selColor;
                    }
                }
            }

            // Only animated builds touch the animations; a rebuild from a click leaves sa_open and
            // sa_close as they were.
            if (pIsAnimated)
            {
                #region Animation Setting
                // The old elements point at buttons that were just removed and disposed, so both
                // lists are cleared first.
                sa_open.Elements.Clear();
                sa_close.Elements.Clear();

                #region Open Animation
                // Turret buttons slide from x 570, their LoadContent position, to x 400 on rows
                // 150, 240 and 330, matching their rectangles.
                sa_open.Elements.Add(new AnimElement()
                {
                    Elemement = FindButtonByID("btnTurret1"),
                    AnimationType = enumAnimType.atLeftToRight,
                    Speed = 3800,
                    StartPos = Vector2.Zero,
                    EndPos = new Vector2(400, 150),
                    IsDone = false
                });
                if (FindButtonByID("btnTurret2") != null)
                {
                    sa_open.Elements.Add(new AnimElement()
                    {
                        Elemement = FindButtonByID("btnTurret2"),
                        AnimationType = enumAnimType.atLeftToRight,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(400, 240),
                        IsDone = false
                    });
                }
                if (FindButtonByID("btnTurret3") != null)
                {
                    sa_open.Elements.Add(new AnimElement()
                    {
                        Elemement = FindButtonByID("btnTurret3"),
                        AnimationType = enumAnimType.atLeftToRight,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(400, 330),
                        IsDone = false
                    });
                }
                #region Buttons
                // Item buttons keep their row and end at x = 1, the same spot a non-animated build
                // uses.
                for (int i = 0; i < _Components.Count; i++)
                {
                    sa_open.Elements.Add(new AnimElement()
                    {
                        Elemement = _Components[i],
                        AnimationType = enumAnimType.atRightToLeft,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(1f, _Components[i].Rectangle.Top),
                        IsDone = false
                    });
                }
                #endregion
                // Clearing the flag stops Update from advancing sa_open and lets DrawScreen draw
                // the turret counts. Each animated PrepareElements call adds another handler, and
                // each one only clears this flag.
                sa_open.OnAnimationComplete += new EventHandler((object s, EventArgs e) =>
                {
                    _isopenanimation = false;
                });
                #endregion

                #region Close Animation
                // Closing sends the turret buttons back to x 570 on the same rows.
                sa_close.Elements.Add(new AnimElement()
                {
                    Elemement = FindButtonByID("btnTurret1"),
                    AnimationType = enumAnimType.atRightToLeft,
                    Speed = 3800,
                    StartPos = Vector2.Zero,
                    EndPos = new Vector2(570, 150),
                    IsDone = false
                });
                if (FindButtonByID("btnTurret2") != null)
                {
                    sa_close.Elements.Add(new AnimElement()
                    {
                        Elemement = FindButtonByID("btnTurret2"),
                        AnimationType = enumAnimType.atRightToLeft,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(570, 240),
                        IsDone = false
                    });
                }
                if (FindButtonByID("btnTurret3") != null)
                {
                    sa_close.Elements.Add(new AnimElement()
                    {
                        Elemement = FindButtonByID("btnTurret3"),
                        AnimationType = enumAnimType.atRightToLeft,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(570, 330),
                        IsDone = false
                    });
                }
                #region Buttons
                // Item buttons leave to x = -width - 14; a 70-wide button ends at -84, covering x
                // -84 to -14.
                for (int i = 0; i < _Components.Count; i++)
                {
                    sa_close.Elements.Add(new AnimElement()
                    {
                        Elemement = _Components[i],
                        AnimationType = enumAnimType.atLeftToRight,
                        Speed = 3800,
                        StartPos = Vector2.Zero,
                        EndPos = new Vector2(-_Components[i].Rectangle.Width - 14, _Components[i].Rectangle.Top),
                        IsDone = false
                    });
                }
                #endregion
                #endregion
                #endregion
            }
        }

        /// <summary>
        /// Creates the fixed buttons once. btnTurret2 is created only when a second turret index is
        /// set, and btnTurret3 only when a third is also set. Turret textures use the one-based id
        /// "turret" + (index + 1).
        /// </summary>
        public override void LoadContent()
        {
            SoundEffect theClickSound = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            // The first turret button always uses the "turret1" texture. It starts at x 570, the
            // closed position, flipped horizontally.
            AddUIButtonComponent(new Button("btnTurret1", theGame, new Rectangle(570, 150, 70, 64), theGame.engineContent.FindTexureByID("turret1"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.Black, Color.Transparent, Alignment.Center, false, theClickSound) { spriteEffect = SpriteEffects.FlipHorizontally, AlphaColorRate = 0.8f });
            FindButtonByID("btnTurret1").OnClick += new EventHandler((object s, EventArgs e) =>
            {
                // A click on the turret already in use does nothing. Otherwise the highlight
                // moves, the player's turret changes, and the scene background is re-rendered.
                if (player.Turret != player.turret1)
                {
                    ResetTurretSelection();
                    player.Turret = player.turret1;
                    FindButtonByID("btnTurret1").AlphaColorRate = 1;
                    FindButtonByID("btnTurret1").TextureColor = selColor;
                    theScene.RenderBackground();
                }
            });

            if (theGame.PlayerData.SelectedTurretSecondIndex != -1)
            {
                AddUIButtonComponent(new Button("btnTurret2", theGame, new Rectangle(570, 240, 70, 64), theGame.engineContent.FindTexureByID("turret" + (theGame.PlayerData.SelectedTurretSecondIndex + 1).ToString()), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.Black, Color.Transparent, Alignment.Center, false, theClickSound) { spriteEffect = SpriteEffects.FlipHorizontally, AlphaColorRate = 0.8f });
                FindButtonByID("btnTurret2").OnClick += new EventHandler((object s, EventArgs e) =>
                {
                    if (player.Turret != player.turret2)
                    {
                        ResetTurretSelection();
                        player.Turret = player.turret2;
                        FindButtonByID("btnTurret2").AlphaColorRate = 1;
                        FindButtonByID("btnTurret2").TextureColor = selColor;
                        theScene.RenderBackground();
                    }
                });
                if (theGame.PlayerData.SelectedTurretThirdIndex != -1)
                {
                    AddUIButtonComponent(new Button("btnTurret3", theGame, new Rectangle(570, 330, 70, 64), theGame.engineContent.FindTexureByID("turret" + (theGame.PlayerData.SelectedTurretThirdIndex + 1).ToString()), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.Black, Color.Transparent, Alignment.Center, false, theClickSound) { spriteEffect = SpriteEffects.FlipHorizontally, AlphaColorRate = 0.8f });
                    FindButtonByID("btnTurret3").OnClick += new EventHandler((object s, EventArgs e) =>
                    {
                        if (player.Turret != player.turret3)
                        {
                            ResetTurretSelection();
                            player.Turret = player.turret3;
                            FindButtonByID("btnTurret3").AlphaColorRate = 1;
                            FindButtonByID("btnTurret3").TextureColor = selColor;
                            theScene.RenderBackground();
                        }
                    });
                }
            }
            // Registered once here, unlike the open handler, and the only place the window is
            // hidden and disabled again.
            sa_close.OnAnimationComplete += new EventHandler((object s, EventArgs e) =>
            {
                _iscloseanimation = false;
                IsVisible = false;
                IsDoUpdate = false;
                IsEnabled = false;
            });

            // The Tanya helper costs 100 coins; its caption shows that price, and Update blanks
            // the caption when the player can't buy it.
            AddUIButtonComponent(new Button("btntanya", theGame, new Rectangle(400, 420 , 70, 70), theGame.engineContent.FindTexureByID("button_tanya"), theGame.font, "100", new Rectangle(0, 60, 70, 20), 0.5f, Color.White, Color.Black, Alignment.Center, false, theClickSound) { spriteEffect = SpriteEffects.FlipHorizontally, AlphaColorRate = 0.8f });
            btnTanya = FindButtonByID("btntanya");
            btnTanya.OnClick += new EventHandler((object s, EventArgs e) =>
                {
                    // Only one helper may be active at a time: while the jeep is active, a click
                    // shows a message and nothing is bought.
                    if (theScene.IsJeepActive)
                    {

                        TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                        theScene.AddGameObject(to);
                        to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_JEEPISANCTION);
                    }
                    else
                    {
                        if (!theScene.IsTanyaActive)
                        {
                            // The check is inclusive: with exactly 100 coins the purchase goes
                            // through and leaves 0.
                            if (theScene.GetCoin() >= 100)
                            {
                                theScene.DecreaseCoins(100);
                                theScene.IsTanyaActive = true;
                                theScene.AddGameObject(new ItemTanya(theGame, theScene.world, theScene, new Vector2(-50, 580)));

                                TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false };
                                theScene.AddGameObject(to);
                                // The "-100" text appears just right of the button at x 410, y
                                // 400.
                                to.RecreateText(new Vector2(400 + 10, 400), "-100");
                            }
                            else
                            {
                                TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                                theScene.AddGameObject(to);
                                to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_TANYACOIN);
                            }
                        }
                        else
                        {
                            TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                            theScene.AddGameObject(to);
                            to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_TANYAISANCTION);
                        }
                    }
                }
            );
            // The jeep helper follows the same rules as Tanya at 250 coins, blocked while Tanya is
            // active, and spawns at (-80, 540).
            AddUIButtonComponent(new Button("btnjeep", theGame, new Rectangle(400, 500, 70, 70), theGame.engineContent.FindTexureByID("button_jeep"), theGame.font, "250", new Rectangle(0, 60, 70, 20), 0.5f, Color.White, Color.Black, Alignment.Center, false, theClickSound) { spriteEffect = SpriteEffects.None, AlphaColorRate = 0.8f });
            btnJeep = FindButtonByID("btnjeep");
            btnJeep.OnClick += new EventHandler((object s, EventArgs e) =>
                {
                    if (theScene.IsTanyaActive)
                    {
                        TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                        theScene.AddGameObject(to);
                        to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_TANYAISANCTION);
                    }
                    else
                    {
                        if (!theScene.IsJeepActive)
                        {
                            if (theScene.GetCoin() >= 250)
                            {
                                theScene.DecreaseCoins(250);
                                theScene.IsJeepActive = true;
                                theScene.AddGameObject(new ItemJeep(theGame, theScene.world, theScene, new Vector2(-80, 540)));

                                TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false };
                                theScene.AddGameObject(to);
                                to.RecreateText(new Vector2(400 + 10, 400), "-250");
                            }
                            else
                            {
                                TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                                theScene.AddGameObject(to);
                                to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_JEEPCOIN);
                            }
                        }
                        else
                        {
                            TextObject to = new TextObject(theGame, theScene.world, theScene) { IsActive = false, IsCentered = true };
                            theScene.AddGameObject(to);
                            to.RecreateText(new Vector2(0, 250), theGame.gameSetting.Language.MSG_JEEPISANCTION);
                        }
                    }
                }
            );

            base.LoadContent();
        }

        /// <summary>
        /// Uses theScene every frame, so Open must already have supplied a scene.
        /// </summary>
        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            if (_isopenanimation)
            {
                sa_open.Update(gameTime);
            }
            else if (_iscloseanimation)
            {
                sa_close.Update(gameTime);
            }

            // While either helper is active, both buttons are dimmed to 0.4 with no caption.
            // Otherwise each is compared with its own price every frame. For example, with 180
            // coins Tanya shows 0.8 and "100" while the jeep shows 0.4 and no caption.
            if ((theScene.IsTanyaActive) || (theScene.IsJeepActive))
            {
                btnTanya.AlphaColorRate = 0.4f;
                btnJeep.AlphaColorRate = 0.4f;
                btnJeep.Caption = null;
                btnTanya.Caption = null;
            }
            else
            {
                if (theScene.GetCoin() < 100)
                {
                    btnTanya.AlphaColorRate = 0.4f;
                    btnTanya.Caption = null;
                }
                else
                {
                    btnTanya.AlphaColorRate = 0.8f;
                    btnTanya.Caption = "100";
                }
                if (theScene.GetCoin() < 250)
                {
                    btnJeep.AlphaColorRate = 0.4f;
                    btnJeep.Caption = null;
                }
                else
                {
                    btnJeep.AlphaColorRate = 0.8f;
                    btnJeep.Caption = "250";
                }
            }

            // The base update runs after the button state is set, so it sees this frame's alpha
            // and captions.
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        /// <summary>
        /// Counts are drawn at x 397, beside the turret buttons' resting x of 400, and only while
        /// no animation runs. Each row sits at the button's top plus 35 (185, 275, 365). The first
        /// turret always shows "---", and the others read Amount from Turrets at the selected
        /// index.
        /// </summary>
        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.DrawScreen(gameTime, spriteBatch);
            if (!_iscloseanimation && !_isopenanimation)
            {
                DrawingTools.DrawString(spriteBatch, theGame.font, "---", new Rectangle(397, 190-5, 30, 25), Alignment.Center, Color.Black, 0.45f);
                if (theGame.PlayerData.SelectedTurretSecondIndex != -1)
                {
                    DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Turrets[theGame.PlayerData.SelectedTurretSecondIndex].Amount.ToString(), new Rectangle(397, 280-5, 30, 25), Alignment.Center, Color.Black, 0.45f);
                }

                if (theGame.PlayerData.SelectedTurretThirdIndex != -1)
                {
                    DrawingTools.DrawString(spriteBatch, theGame.font, theGame.PlayerData.Turrets[theGame.PlayerData.SelectedTurretThirdIndex].Amount.ToString(), new Rectangle(397, 370-5, 30, 25), Alignment.Center, Color.Black, 0.45f);
                }
            }
        }
    }
}
