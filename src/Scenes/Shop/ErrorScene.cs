/*
 * Shows a dimmed full-screen overlay with a localized error message and one close button.
 * LoadContent creates the button, wires its close handler and sets up an opening animation for it.
 * Update advances that animation only until its completion event clears _isopenanimation.
 * DrawScreen draws the background, the message and then the base window's UI, all inside one
 * SpriteBatch Begin/End pair. Closing reactivates the window stored in Data, if it is a
 * BaseWindow, then removes and disposes this one.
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

namespace Scenes.Shop
{
    public class ErrorScene : BaseWindow
    {
        Texture2D texture_backgr = null;
        string[] _name;
        SoundEffect csnd = null;
        bool isprdupdated = false;


        /// <summary>
        /// Moves the close button when the window opens; it is ticked only while _isopenanimation
        /// is true.
        /// </summary>
        ScreenAnimation sa_open = new ScreenAnimation();
        bool _isopenanimation = true;

        public ErrorScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider)
            : base(pTheGame, pTheServiceProvider)
        {
            
        }
        public override void LoadContent()
        {
            texture_backgr = theGame.engineContent.FindTexureByID("blankblack");
            csnd = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            // The button is created at y 935, and the opening animation below targets (204, 635),
            // so its final place is set by the animation, not by this rectangle.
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
                // Data is expected to hold the window to return to; any value that is not a
                // BaseWindow is ignored and nothing is reactivated.
                if ((Data != null) && (Data is BaseWindow))
                {
                    ((BaseWindow)Data).ActivateWindow();
                }
                // The window is taken out of theGame.Windows before Dispose, so it is no longer
                // part of the window list when its resources are released.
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
            // Clearing the flag stops Update from ticking sa_open after the button has arrived.
            sa_open.OnAnimationComplete += delegate(object s, EventArgs e) { _isopenanimation = false; };


            _isopenanimation = true;
            base.LoadContent();
        }


        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, Microsoft.Xna.Framework.Input.Touch.TouchCollection touchState, DisplayOrientation orientation)
        {
            if (_isopenanimation) sa_open.Update(gameTime);
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
            // Color.White * 0.8f scales every channel to 80%, so with AlphaBlend the black texture
            // is drawn partly transparent instead of fully opaque.
            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White * 0.8f);

            DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_ERROR, new Rectangle(0, 264, 480, 30), Alignment.Center, Color.White, 0.9f);

            // Base UI is drawn after the message and inside the same batch, so the close button is
            // drawn on top.
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }
    }
}
