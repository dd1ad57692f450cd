/*
 * Shows a pause overlay for a WorldScene with three buttons: resume hides the window, restart
 * resets the scene, and exit closes it. Open re-enables the window and refreshes an ad unless the
 * player has a purchase. It also queues a three-stage slide for the panel on a shared animation
 * container. Update advances that slide only while the window is enabled, and DrawScreen dims the
 * screen, draws the panel at the animated height plus a title, then the buttons. LoadContent
 * supplies the dimming texture, and only Open supplies the panel texture, so both must run before
 * the first draw.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


using Engine.UI;
using Engine.Window;
using Engine;
using Engine.Sprite;

using Scenes;

using Exterminator;


namespace Scenes.Windows
{
    public class PauseWindow : BaseWindow
    {
        /// <summary>
        /// Target of the restart and exit buttons; the window never changes the scene itself beyond
        /// these two calls.
        /// </summary>
        WorldScene  theScene;
        Texture2D   texture_window;
        Texture2D   texture_backgr; 

        /// <summary>
        /// Tint for the title text drawn in DrawScreen.
        /// </summary>
        Color       color_txt = new Color(255, 249, 231);
        Color       color_shadow = new Color(255, 249, 231);

        Color       color_txt_over = new Color(0, 128, 0);

        /// <summary>
        /// Only element 0 is used: the animation moves its position, and DrawScreen reads its Pos.Y
        /// as the panel's top edge.
        /// </summary>
        public List<AnimationObjectContainer> animContainer = new List<AnimationObjectContainer>();

        /// <summary>
        /// Holds the queued slide stages; Open clears it first, so reopening replaces the old
        /// stages instead of appending to them.
        /// </summary>
        public ScreenAnimation      sa = new ScreenAnimation();

        public PauseWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider, WorldScene pTheScene)
            : base(pTheGame, pTheServiceProvider)
        {
            theScene = pTheScene;

            // One click sound instance is shared by all three buttons.
            SoundEffect click_sound = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            // Buttons sit 70 pixels apart vertically (226, 296, 366); the restart button is offset
            // 25 pixels right of the other two, and each label area starts 20 pixels into its
            // 262-wide button.
            AddUIButtonComponent(new Button("btnPlayNext", theGame,
                            new Rectangle(110, 226, 262, 60),
                                            theGame.engineContent.FindTexureByID("button_rplay"),
                                            theGame.font,
                                            theGame.gameSetting.Language.MSG_RESUME,
                                            new Rectangle(20, 0, 240, 60),
                                            0.8f,
                                            Color.White,
                                            Color.Black,
                                            Engine.UI.Alignment.Center,
                                            false,
                                            click_sound) { AlphaColorRate = 0.9f });

            AddUIButtonComponent(new Button("btnRestart", theGame,
                                            new Rectangle(135, 296, 262, 60),
                                            theGame.engineContent.FindTexureByID("button_rstart"),
                                            theGame.font,
                                            theGame.gameSetting.Language.MSG_RESTART,
                                            new Rectangle(20, 0, 240, 60),
                                            0.8f,
                                            Color.White,
                                            Color.Black,
                                            Engine.UI.Alignment.Center,
                                            false,
                                            click_sound) { AlphaColorRate = 0.9f });

            AddUIButtonComponent(new Button("btnClose", theGame,
                                            new Rectangle(110, 366, 262, 60),
                                            theGame.engineContent.FindTexureByID("button_rexit"),
                                            theGame.font,
                                            theGame.gameSetting.Language.MSG_EXIT,
                                            new Rectangle(20, 0, 240, 60),
                                            0.9f,
                                            Color.White,
                                            Color.Black,
                                            Engine.UI.Alignment.Center,
                                            false,
                                            click_sound) { AlphaColorRate = 0.9f });

            // Resume turns off enabling, updating and visibility, so Update returns early until
            // Open is called again.
            FindButtonByID("btnPlayNext").OnClick += delegate(object s, EventArgs e)
            {
                ((Exterminator.Activity) theGame.activity).HideAd();
                IsEnabled   = false;
                IsDoUpdate  = false;
                IsVisible   = false;
            };

            FindButtonByID("btnClose").OnClick += delegate(object s, EventArgs e)
            {
                // Closing is left entirely to the scene; the window's own flags are not touched
                // here.
                theScene.Close();
            };

            FindButtonByID("btnRestart").OnClick += delegate(object s, EventArgs e)
            {
                // Restart likewise defers to the scene and leaves the window visible and enabled.
                theScene.ResetGame();
            };

            // Created once in the constructor, so every Open animates the same container.
            animContainer.Add(new AnimationObjectContainer() { Zoom = 0 });
        }

        public void Open()
        {
            // The ad refresh is skipped when the player data records a purchase.
            if (!theGame.PlayerData.IsHasPurchase)
            {
                ((Exterminator.Activity)theGame.activity).RefreshAd();
            }

            sa.Elements.Clear();

            IsEnabled = true;
            IsDoUpdate = true;
            IsVisible = true;

            color_txt_over = new Color(23, 25, 22);
            color_shadow = color_txt_over;

            // Buttons are placed 7 pixels below their constructor Y values, e.g. 226 + 7 = 233 for
            // resume.
            FindButtonByID("btnPlayNext").UpdatePositionY(226 + 7);
            FindButtonByID("btnRestart").UpdatePositionY(296 + 7);
            FindButtonByID("btnClose").UpdatePositionY(366 + 7);

            // Three stages form a bounce: drop from y -300 to 230, rise to 150, then settle at
            // 180; each stage starts where the previous one ends.
            sa.Elements.Add(new AnimElement()
            {
                Elemement       = animContainer[0],
                AnimationType   = enumAnimType.atTopToBottom,
                Speed           = 2000,
                StartPos        = new Vector2(28, -300),
                EndPos          = new Vector2(28, 230),
                IsDone          = false,
                IsFirstcontact  = false
            });

            sa.Elements.Add(new AnimElement()
            {
                Elemement       = animContainer[0],
                AnimationType   = enumAnimType.atBottomToTop,
                Speed           = 1000,
                StartPos        = new Vector2(28, 230),
                EndPos          = new Vector2(28, 150),
                IsDone          = false,
                IsFirstcontact  = false
            });

            sa.Elements.Add(new AnimElement()
            {
                Elemement       = animContainer[0],
                AnimationType   = enumAnimType.atBottomToTop,
                Speed           = 800,
                StartPos        = new Vector2(28, 150),
                EndPos          = new Vector2(28, 180),
                IsDone          = false,
                IsFirstcontact  = false
            });

            // The panel texture is looked up only here, so a draw before the first Open has no
            // panel texture.
            texture_window = theGame.engineContent.FindTexureByID("wnd_window_vic");
        }

        public override void LoadContent()
        {
            // Black texture used as the translucent backdrop behind the panel.
            texture_backgr = theGame.engineContent.FindTexureByID("blankblack");
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState,
                                   GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            // A disabled window skips both the animation and base.Update, so its buttons get no
            // update either.
            if (!IsEnabled)
            {
                return;
            }

            // Stops advancing the slide once the animation reports it is complete.
            if (!sa.IsAnimationComplete)
            {
                sa.Update(gameTime);
            }

            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Black drawn at 70 percent opacity dims the scene underneath; the panel, 432 by 303,
            // follows the animated Y at a fixed x of 28.
            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White * 0.7f);
            spriteBatch.Draw(texture_window, new Rectangle(28, (int)animContainer[0].Pos.Y, 432, 303), null, Color.White);

            // The title uses a fixed y of 191, so it does not move with the sliding panel.
            DrawingTools.DrawString(spriteBatch, theGame.font,
                                         theGame.gameSetting.Language.MSG_GAMEPAUSED,
                                         new Rectangle(28, 191, 432, 30), Alignment.Center,
                                         color_txt, 0.9f);

            // Buttons are drawn last by the base class, which puts them on top of the panel.
            base.DrawScreen(gameTime, spriteBatch);
        }
    }
}
