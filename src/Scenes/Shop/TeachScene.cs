/*
 * Shows a one-button tutorial overlay on top of the turret shop window passed in, prompting the
 * first turret upgrade. LoadContent builds an upgrade button whose click, when the player can pay,
 * upgrades the first turret and marks the tutorial done. The same click then saves, refreshes the
 * turret shop and hands control back to it before disposing this window. DrawScreen paints a
 * translucent background and an animated hand. Dispose frees the background, after which
 * DrawScreen draws nothing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Engine.Sprite;
using Engine.Helper;

namespace Scenes.Shop
{
    /// <summary>
    /// TeachScene
    /// </summary>
    public class TeachScene : Engine.Window.BaseWindow
    {
        private Texture2D texture_backgr;
        

        SoundEffect csnd;

        AnimationPlayer spriteHand;
        SpriteFont font52;

        /// <summary>
        /// The turret shop that opened this window. Its isteach flag, PrepareTurrets and
        /// ActivateWindow are used once the tutorial upgrade is bought.
        /// </summary>
        TurretShopSene sc;

        public TeachScene(Engine.GameEngine pTheGame, IServiceProvider pTheServiceProvider, TurretShopSene pSc)
            : base(pTheGame, pTheServiceProvider)
        {
            this.sc = pSc;
        }

        public override void LoadContent()
        {
            int startX = 150;
            int startY = 60;

            font52 = this.theGame.engineContent.FindSpriteFontByID("Impact_52");

            csnd = this.theGame.engineContent.FindSoundById("snd_cash").SoundEffect;

            
            // Loaded directly through theGame.Content rather than engineContent, and disposed in
            // Dispose.
            texture_backgr = theGame.Content.Load<Texture2D>("Backgrounds/blankwhite");

            spriteHand.PlayAnimation(new Animation(theGame.Content.Load<Texture2D>("Sprite/UI/hand"), 0.5f, true));


            // Placed at (265, 115) from startX and startY. The handlers below read turret 0 and
            // UpgradePrices[1] directly rather than Data2.
            AddUIButtonComponent(new Engine.UI.Button("btn_t1_upgrade", this.theGame, new Rectangle(startX + 115, startY + 55, 135, 46), theGame.engineContent.FindTexureByID("button_buy"), font52, "", new Rectangle(0, 0, 0, 0), 0.38f, Color.Yellow, Color.Black, Engine.UI.Alignment.Center, true, null) { Data = "X", Data2 = 1, IsEnabled = true });

            var b = FindButtonByID("btn_t1_upgrade");

            b.OnClick += (s, e) =>
            {
                Engine.TurretData t = theGame.PlayerData.Turrets[0];

                // Acts only when coins cover UpgradePrices[1]; otherwise the click does nothing
                // and the tutorial stays open.
                if (theGame.PlayerData.GetCoins() >= t.UpgradePrices[1])
                {
                    this.sc.isteach = false;

                    theGame.PlaySound(csnd);

                    theGame.PlayerData.DecreaseCoins(t.UpgradePrices[1]);

                    // Level is raised first, then UpdateLevel is called with the new value.
                    t.Level++;
                    t.UpdateLevel(t.Level);

                    theGame.PlayerData.IsTeached = true;


                    // Saving and rebuilding the shop's turret rows happen before this window is
                    // removed, so the shop is current when it is reactivated. Dispose runs last.
                    theGame.PlayerData.SetData();
                    theGame.PlayerData.GetData();

                    this.sc.PrepareTurrets();

                    theGame.Windows.Remove(this);
                    this.sc.ActivateWindow();

                    this.Dispose();
                }
            };

            b.OnCustomDraw += (s, e) =>
            {

                Engine.UI.Button button = s as Engine.UI.Button;
                Color textColor = button.IsTouching ? Color.Wheat : Color.White;

                theGame.spriteBatch.Draw(button.Texture, button.Rectangle, textColor * button.AlphaColorRate);

                theGame.spriteBatch.DrawString(font52, this.theGame.gameSetting.Language.MSG_UPGRADE, new Vector2(button.Rectangle.Left + 30, button.Rectangle.Top + 2), Color.Wheat, 0.0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0.0f);

                // Levels up to 5 show the coin price from UpgradePrices[1]; above 5, MSG_MAX
                // replaces it.
                if (theGame.PlayerData.Turrets[0].Level <= 5)
                {
                    theGame.spriteBatch.Draw(theGame.texture_hudcoin, new Vector2(button.Rectangle.Left + 34, button.Rectangle.Top + 23), null, Color.White, 0, Vector2.Zero, 0.24f, SpriteEffects.None, 0);

                    theGame.spriteBatch.DrawString(font52, String.Format("{0:#,##0}", (float)theGame.PlayerData.Turrets[0].UpgradePrices[1]), new Vector2(button.Rectangle.Left + 60, button.Rectangle.Top + 20), Color.Wheat, 0.0f, Vector2.Zero, 0.63f, SpriteEffects.None, 0.0f);
                }
                else
                {
                    theGame.spriteBatch.DrawString(font52, this.theGame.gameSetting.Language.MSG_MAX, new Vector2(button.Rectangle.Left + 60, button.Rectangle.Top + 20), Color.Wheat, 0.0f, Vector2.Zero, 0.63f, SpriteEffects.None, 0.0f);
                }
            };
            

            base.LoadContent();
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        /// <summary>
        /// Nulls the field after disposing it, so DrawScreen's null check stops all drawing.
        /// </summary>
        public override void Dispose()
        {
            if (texture_backgr != null)
                texture_backgr.Dispose();
            texture_backgr = null;

            base.Dispose();
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Returns before Begin, so the Begin/End pair is skipped entirely once the texture is
            // gone.
            if (texture_backgr == null)
                return;

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
            
            // White background at 80% opacity, with the hand animation drawn over it at (300,
            // 150).
            spriteBatch.Draw(texture_backgr, Vector2.Zero, Color.White * 0.8f);

            spriteHand.Draw(gameTime, spriteBatch, new Vector2(300, 150), SpriteEffects.None, 1f, 0f, Vector2.Zero, Color.White);

            base.DrawScreen(gameTime, spriteBatch);

            spriteBatch.End();
        }

    }
}
