/*
 * Shows a daily-bonus panel of six identical gift boxes over a dimmed backdrop and lets the player
 * pick one. The click handler disables all boxes, draws a random coin reward, credits it through
 * PlayerData and fills a screen animation with three steps working on two shared containers.
 * Update advances that animation, and DrawScreen reads the containers each frame to place and
 * scale the coin, a sunburst, the amount text and an explosion near the chosen box. When the
 * animation completes, the window activates the window held in Data, removes itself from the
 * game's window list and disposes.
 */
namespace Scenes.Windows
{
    using Engine;
    using Engine.Sprite;
    using Engine.UI;
    using Engine.Window;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using System.Collections.Generic;

    public class DailyGiftWindow : BaseWindow
    {
        private Texture2D texture_window;

        private Texture2D texture_backgr;

        private Texture2D texture_box;

        private Texture2D texture_hint;
        
        private AnimationPlayer sprite;

        /// <summary>
        /// Top-left corner where the panel texture is drawn.
        /// </summary>
        private Vector2 pos_window = new Vector2(30f, 0f);

        private Random random = new Random();
        
        /// <summary>
        /// Drives the reward animation; its elements are cleared and rebuilt in
        /// DailyGiftWindow_OnClick.
        /// </summary>
        private ScreenAnimation sa_ItemEarned = new ScreenAnimation();

        /// <summary>
        /// Coins granted by the pick, printed with the coin during the overlay.
        /// </summary>
        private int earnedAmount;

        private Texture2D itemEarnedTexture;

        /// <summary>
        /// Center of the coin texture, so the coin scales around its position rather than its
        /// corner.
        /// </summary>
        private Vector2 originItemEarned;

        /// <summary>
        /// Switches the reward overlay on in DrawScreen from the pick until the animation
        /// completes.
        /// </summary>
        private bool isItemEarned;

        private AnimationPlayer spriteSunBurst;

        private AnimationPlayer spritebomb;
        
        /// <summary>
        /// Its Zoom scales the coin, the amount text and, times 5, the sunburst.
        /// </summary>
        private AnimationObjectContainer animIContainer = new AnimationObjectContainer();

        /// <summary>
        /// Its Pos places the coin, sunburst and amount text; its Zoom is never read when drawing.
        /// </summary>
        private AnimationObjectContainer animIContainer1 = new AnimationObjectContainer();

        /// <summary>
        /// Origin for drawing the sunburst, so it sits centered on the coin position.
        /// </summary>
        private Vector2 originSunBurst = new Vector2(62f, 62f);

        /// <summary>
        /// Where the explosion is drawn: the picked box's position moved 120 pixels up and left.
        /// </summary>
        private Vector2 pos_btn;

        public DailyGiftWindow(GameEngine pTheGame, IServiceProvider pTheServiceProvider) : base(pTheGame, pTheServiceProvider)
        {
        }

        /// <summary>
        /// Loads the backdrop, panel, box and hint pictures, creates six box buttons in a 3 by 2
        /// grid sharing one click handler, and starts the hand and explosion animations.
        /// </summary>
        public override void LoadContent()
        {
            this.texture_backgr = theGame.Content.Load<Texture2D>("Backgrounds/blankwhite");
            this.texture_window = theGame.engineContent.FindTexureByID("dgpanel");
            this.texture_box = theGame.engineContent.FindTexureByID("dgbox");
            this.texture_hint = theGame.engineContent.FindTexureByID("hint");
            SoundEffect soundClick = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            AddUIButtonComponent(new Engine.UI.Button("dgb1", theGame, new Rectangle(95, 165, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("dgb2", theGame, new Rectangle(215, 165, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("dgb3", theGame, new Rectangle(335, 165, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("dgb4", theGame, new Rectangle(95, 280, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("dgb5", theGame, new Rectangle(215, 280, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("dgb6", theGame, new Rectangle(335, 280, 98, 98), texture_box, null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });

            // With one shared handler, the picked box is known only from sender.
            base.FindButtonByID("dgb1").OnClick += DailyGiftWindow_OnClick;
            base.FindButtonByID("dgb2").OnClick += DailyGiftWindow_OnClick;
            base.FindButtonByID("dgb3").OnClick += DailyGiftWindow_OnClick;
            base.FindButtonByID("dgb4").OnClick += DailyGiftWindow_OnClick;
            base.FindButtonByID("dgb5").OnClick += DailyGiftWindow_OnClick;
            base.FindButtonByID("dgb6").OnClick += DailyGiftWindow_OnClick;

            this.sprite.PlayAnimation(new Animation(theGame.Content.Load<Texture2D>("Sprite/UI/hand"), 0.5f, true));
            this.spritebomb.PlayAnimation(new Animation(theGame.Content.Load<Texture2D>("Sprite/Effects/Die"), 0.05f, false));
        }

        private void DailyGiftWindow_OnClick(object sender, EventArgs ex)
        {
            // Offsets the button position by 120 on both axes, since the explosion is drawn from
            // its top-left corner at scale 4.
            this.pos_btn = new Vector2((sender as Engine.UI.Button).GetPosition().X-120, (sender as Engine.UI.Button).GetPosition().Y-120);
            (sender as Engine.UI.Button).IsVisible = false;

            // Every box is disabled after the first pick so no second reward can be started while
            // the animation plays.
            FindButtonByID("dgb1").IsEnabled = false;
            FindButtonByID("dgb2").IsEnabled = false;
            FindButtonByID("dgb3").IsEnabled = false;
            FindButtonByID("dgb4").IsEnabled = false;
            FindButtonByID("dgb5").IsEnabled = false;
            FindButtonByID("dgb6").IsEnabled = false;

            // Random.Next(1, 7) returns 1 to 6, so the tiers give 300 coins for 1 or 2, 500 for 3
            // to 5 and 700 for 6, i.e. odds of 2/6, 3/6 and 1/6.
            int earned = random.Next(1, 7);

            if (earned <= 2)
            {
                earned = 300;
            }
            else  if (earned <= 5)
            {
                earned = 500;
            }
            else if (earned == 6)
            {
                earned = 700;
            }
            else
            {
                earned = 900;
            }

            this.itemEarnedTexture = theGame.engineContent.FindTexureByID("ico_coin");

            // Coins are credited and PlayerData.SetData is called at the moment of the pick,
            // before the animation plays.
            theGame.PlayerData.ApplyCoins(earned);
            theGame.PlayerData.SetData();

            // Rewinds the explosion to its first frame and clears its completed flag so it plays
            // from the start.
            this.spritebomb.IsAnimationComplete = false;
            this.spritebomb.FrameIndex = 0;
            
            this.isItemEarned = true;
            
            // Sunburst animation from the engine content, drawn under the coin.
            this.spriteSunBurst.PlayAnimation(theGame.engineContent.FindAnimationByID("sunburst")); 

            // Clears earlier state and elements so only the three steps added below are run.
            this.sa_ItemEarned.Reset();
            this.sa_ItemEarned.Elements.Clear();
            // Both containers start at (240, 300); animIContainer starts at zoom 0.1 before its
            // first step runs.
            this.animIContainer.Pos = new Vector2(240f, 300f);
            this.animIContainer.Zoom = 0.1f;
            this.animIContainer1.Pos = new Vector2(240f, 300f);
            this.animIContainer1.Zoom = 0.7f;
            // Step 1: zoom of animIContainer from 0.2 to 1, with the values held in the X of
            // StartPos and EndPos.
            this.sa_ItemEarned.Elements.Add(new AnimElement
            {
                Elemement = this.animIContainer,
                Speed = 0.35f,
                AnimationType = enumAnimType.atZoomOut,
                StartPos = new Vector2(0.2f, 0f),
                EndPos = new Vector2(1f, 0f),
                IsDone = false,
                IsFirstcontact = false
            });
            // Step 2: moves animIContainer1 from x 240 to x -100 at y 300, taking the coin past
            // the left edge of the 480-wide text area.
            this.sa_ItemEarned.Elements.Add(new AnimElement
            {
                Elemement = this.animIContainer1,
                Speed = 600f,
                AnimationType = enumAnimType.atRightToLeft,
                StartPos = new Vector2(240f, 300f),
                EndPos = new Vector2(-100f, 300f),
                IsDone = false
            });
            // Step 3: zoom from 1 down to 0, shrinking coin, sunburst and text away.
            this.sa_ItemEarned.Elements.Add(new AnimElement
            {
                Elemement = this.animIContainer,
                Speed = 4f,
                AnimationType = enumAnimType.atZoomIn,
                StartPos = new Vector2(1f, 0f),
                EndPos = new Vector2(0f, 0f),
                IsDone = false,
                IsFirstcontact = false
            });

            theGame.PlaySound(theGame.engineContent.FindSoundById("snd_cash").SoundEffect);
            // Origin at the texture center, e.g. a 64 by 64 coin gives (32, 32).
            this.originItemEarned = new Vector2(this.itemEarnedTexture.Width / 2f, this.itemEarnedTexture.Height / 2f);
            this.sa_ItemEarned.OnAnimationComplete -= delegate(object s, EventArgs e)
            {
                return;
            };
            // On completion the overlay stops, the window in Data is activated when it is a
            // BaseWindow, and this window removes itself from the game's list and disposes.
            this.sa_ItemEarned.OnAnimationComplete += delegate(object s, EventArgs e)
            {
                this.isItemEarned = false;
                if (this.Data != null && this.Data is BaseWindow)
                {
                    (this.Data as BaseWindow).ActivateWindow();
                }
                theGame.Windows.Remove(this);
                this.Dispose();
            };
            
            // Stored for DrawScreen, which prints it at the coin's height.
            this.earnedAmount = earned;
        }

        /// <summary>
        /// Nothing runs while disabled, the reward animation included.
        /// </summary>
        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            if (!IsEnabled)
                return;


            // Steps the reward animation only until it reports completion.
            if (!this.sa_ItemEarned.IsAnimationComplete)
            {
                this.sa_ItemEarned.Update(gameTime);
            }

            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, this.theGame.globalTransformation);

            // Backdrop drawn at 70% opacity over whatever lies behind this window.
            spriteBatch.Draw(this.texture_backgr, Vector2.Zero, Color.White*0.7f);
            
            spriteBatch.Draw(texture_window, pos_window, null, Color.White);

            // Title drawn twice: a black shadow first, then yellow on top shifted by about a
            // pixel.
            DrawingTools.DrawString(spriteBatch, theGame.font, this.theGame.gameSetting.Language.MSG_DAILYBONUS, new Rectangle(61, 75, 360, 50), Alignment.Center, Color.Black, 0.7f);
            DrawingTools.DrawString(spriteBatch, theGame.font, this.theGame.gameSetting.Language.MSG_DAILYBONUS, new Rectangle(59, 74, 360, 50), Alignment.Center, Color.Yellow, 0.7f);

            spriteBatch.Draw(this.texture_hint, new Vector2(0f, 500f), null, Color.White);

            DrawingTools.DrawString(spriteBatch, theGame.font, this.theGame.gameSetting.Language.MSG_SELECTGIFT, new Rectangle(230, 530, 190, 50), Alignment.Center, Color.Black, 0.7f);
            DrawingTools.DrawString(spriteBatch, theGame.font, this.theGame.gameSetting.Language.MSG_SELECTGIFT, new Rectangle(229, 529, 190, 50), Alignment.Center, Color.Yellow, 0.7f);

            // A sample box with the hand sprite over it, next to the select-gift text.
            spriteBatch.Draw(this.texture_box, new Vector2(300f, 590f), Color.White);
            this.sprite.Draw(gameTime, spriteBatch, new Vector2(320f, 590f), SpriteEffects.None, 1f, 0f, Vector2.Zero, Color.White);

            // Base drawing comes before the reward overlay, so coin, sunburst and explosion appear
            // over the boxes.
            base.DrawScreen(gameTime, spriteBatch);


            if (this.isItemEarned)
            {
                this.spritebomb.Draw(gameTime, spriteBatch, this.pos_btn, SpriteEffects.None, 4f, 0f, Vector2.Zero, Color.White);

                // Sunburst scale is the container zoom times 5, e.g. zoom 1 draws it at 5x, and
                // its position follows animIContainer1.
                this.spriteSunBurst.Draw(gameTime, spriteBatch, new Vector2(this.animIContainer1.Pos.X, this.animIContainer1.Pos.Y), SpriteEffects.None, this.animIContainer.Zoom * 5f, 0f, this.originSunBurst, Color.White);

                spriteBatch.Draw(this.itemEarnedTexture, new Vector2(this.animIContainer1.Pos.X, this.animIContainer1.Pos.Y), null, Color.White, 0f, this.originItemEarned, this.animIContainer.Zoom, SpriteEffects.None, 0f);
                // Amount text is centered across the full 480-pixel width at the coin's current Y
                // and scaled by the same zoom, again as a shadow pass then a white pass.
                DrawingTools.DrawString(spriteBatch, theGame.font, this.earnedAmount.ToString(), new Rectangle(0, (int)this.animIContainer1.Pos.Y, 480, 30), Alignment.Center, Color.Black, this.animIContainer.Zoom * 1f);
                DrawingTools.DrawString(spriteBatch, theGame.font, this.earnedAmount.ToString(), new Rectangle(-1, (int)this.animIContainer1.Pos.Y - 1, 480, 30), Alignment.Center, Color.White, this.animIContainer.Zoom * 1f);
            }


            spriteBatch.End();


        }
    }
}
