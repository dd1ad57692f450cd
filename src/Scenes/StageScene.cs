/*
 * Shows a stage picker with one full-screen picture per stage code, the localized stage name, a
 * count of passed levels out of 21 and a lock overlay, plus buttons to step between stages, open a
 * stage or close. LoadContent picks the starting stage from the saved last stage, builds the
 * buttons, wires their click handlers and then calls PrepareScreen to fill the shared fields
 * title, isstagelocked and passedlevel. The Next and Prev handlers change activeStage and
 * recompute those same fields, which DrawScreen only reads. Play hands the chosen stage code to a
 * LevelMapSecene, and Close removes this window and re-enables the window held in Data.
 */
namespace Scenes
{
    using Engine;
    using Engine.UI;
    using Engine.Window;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using System.Collections.Generic;

    public class StageScene : BaseWindow
    {
        /// <summary>
        /// Index into stageCodes and texture_stages of the stage on show; the handlers clamp it to
        /// 0 through stageCodes.Count - 1.
        /// </summary>
        public int activeStage;

        private string title;

        private Texture2D texture_locked;

        /// <summary>
        /// True when the shown stage is past the first one and level 21 of the stage before it is
        /// not passed; it only decides whether the lock picture is drawn.
        /// </summary>
        private bool isstagelocked;

        // Field initializers, so that they are set before the base constructor runs LoadContent.
        private List<Texture2D> texture_stages = new List<Texture2D>();

        /// <summary>
        /// The order sets the stage index: position i gives the texture "stages_" + code, the
        /// column of the stage-name table and the code passed to the level map.
        /// </summary>
        private List<string> stageCodes = new List<string> { "A", "B", "C", "D", "E" };

        /// <summary>
        /// How many of levels 1 to 21 of the shown stage are passed, drawn as "n/21".
        /// </summary>
        private int passedlevel;

        public StageScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider) : base(pTheGame, pTheServiceProvider)
        {
        }

        public override void LoadContent()
        {

            // Resumes at the saved stage, e.g. a LastStage of "C" gives index 2; a code not in the
            // list makes IndexOf return -1, which the next line turns into 0.
            this.activeStage = stageCodes.IndexOf(theGame.gameSetting.LastStage);
            if (activeStage<0) activeStage = 0;

            SoundEffect soundClick = theGame.engineContent.FindSoundById("snd_click").SoundEffect;
            // One texture per code, added in the same order, so texture_stages[activeStage] always
            // matches stageCodes[activeStage].
            for (int i = 0; i < stageCodes.Count; i++)
            {
                texture_stages.Add(theGame.engineContent.FindTexureByID("stages_" + stageCodes[i]));
            }
            this.texture_locked = theGame.engineContent.FindTexureByID("hud_locked");
            // The handlers below look these buttons up again by id, so they depend on the names
            // btnClose, btnNext, btnPrev and btnPlay staying as written here.
            AddUIButtonComponent(new Engine.UI.Button("btnClose", theGame, new Rectangle(204, 635, 76, 77), theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick));
            AddUIButtonComponent(new Engine.UI.Button("btnNext", theGame, new Rectangle(368, 435, 76, 77), theGame.engineContent.FindTexureByID("button_next"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("btnPrev", theGame, new Rectangle(35, 435, 76, 77), theGame.engineContent.FindTexureByID("button_prev"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("btnPlay", theGame, new Rectangle(187, 345, 106, 107), theGame.engineContent.FindTexureByID("button_playstage"), null, null, new Rectangle(0, 0, 0, 0), 1f, Color.White, Color.Black, Alignment.Center, false, soundClick) { IsZoomAnim = true });
            // Play deactivates this window and adds a LevelMapSecene for the shown stage code,
            // with its Data set to this window.
            base.FindButtonByID("btnPlay").OnClick += delegate(object s, EventArgs e)
            {
                DeactivateWindow(false);

                theGame.Windows.Add(new LevelMapSecene(theGame, theServiceProvide, stageCodes[this.activeStage])
                {
                    Data = this
                });
            };
            // Next moves one stage on and then refreshes title, lock state and passed count the
            // same way PrepareScreen does; the three copies of this logic must be changed
            // together.
            base.FindButtonByID("btnNext").OnClick += delegate(object s, EventArgs e)
            {
                this.activeStage++;
                // Reaching the last index hides Next, e.g. going from 3 to 4 with five codes; Prev
                // is shown afterwards in every case because the new index is at least 1.
                if (this.activeStage >= this.stageCodes.Count - 1)
                {
                    this.activeStage = this.stageCodes.Count - 1;
                    base.FindButtonByID("btnNext").IsVisible = false;
                }
                else
                {
                    base.FindButtonByID("btnNext").IsVisible = true;
                }
                int langIndex = Language.GetLangIndex(theGame.gameSetting.Lang);
                this.title = Language.STAGENAMES[langIndex, this.activeStage];
                this.isstagelocked = false;
                // The first stage is never locked; any later stage unlocks once level 21 of the
                // previous stage is passed, so index 2 ("C") needs level 21 of "B".
                if (this.activeStage != 0)
                {
                    this.isstagelocked = true;
                    if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage - 1], 21))
                    {
                        this.isstagelocked = false;
                    }
                }
                this.passedlevel = 0;
                // Checks level numbers 1 to 21 (i + 1), not 0 to 20, adding one for each passed
                // level.
                for (int i = 0; i < 21; i++)
                {
                    if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage], i + 1))
                    {
                        this.passedlevel++;
                    }
                }
                base.FindButtonByID("btnPrev").IsVisible = true;
            };
            // Mirror of Next: steps back one stage, hides Prev at index 0 and shows Next again, as
            // the new index is always below the last.
            base.FindButtonByID("btnPrev").OnClick += delegate(object s, EventArgs e)
            {
                this.activeStage--;
                if (this.activeStage <= 0)
                {
                    this.activeStage = 0;
                    base.FindButtonByID("btnPrev").IsVisible = false;
                }
                else
                {
                    base.FindButtonByID("btnPrev").IsVisible = true;
                }
                int langIndex = Language.GetLangIndex(theGame.gameSetting.Lang);
                this.title = Language.STAGENAMES[langIndex, this.activeStage];
                this.isstagelocked = false;
                if (this.activeStage != 0)
                {
                    this.isstagelocked = true;
                    if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage - 1], 21))
                    {
                        this.isstagelocked = false;
                    }
                }
                this.passedlevel = 0;
                for (int i = 0; i < 21; i++)
                {
                    if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage], i + 1))
                    {
                        this.passedlevel++;
                    }
                }
                base.FindButtonByID("btnNext").IsVisible = true;
            };
            // Close hides and disables this window, takes it out of the game's window list,
            // restores visibility and input of the window in Data when it is a BaseWindow, then
            // disposes this one.
            base.FindButtonByID("btnClose").OnClick += delegate(object s, EventArgs e)
            {
                base.IsVisible = false;
                base.IsEnabled = false;
                this.theGame.Windows.Remove(this);

                if (this.Data != null && this.Data is BaseWindow)
                {
                    (this.Data as BaseWindow).IsEnabled = true;
                    (this.Data as BaseWindow).IsVisible = true;
                }
                this.Dispose(); 
            };

            // Must run after the buttons are added, because it looks up btnPrev and btnNext by id
            // to set their visibility.
            this.PrepareScreen();
            // Forces a collection of all generations once textures and buttons are set up.
            GC.Collect(GC.MaxGeneration);
        }

        /// <summary>
        /// Sets the screen for the current activeStage on first load: title from the stage-name
        /// table for the current language, Prev hidden on the first stage, Next hidden on the last,
        /// then the passed count and the lock flag.
        /// </summary>
        private void PrepareScreen()
        {
            int langIndex = Language.GetLangIndex(theGame.gameSetting.Lang);
            this.title = Language.STAGENAMES[langIndex, this.activeStage];
            if (this.activeStage == 0)
            {
                base.FindButtonByID("btnPrev").IsVisible = false;
            }
            else
            {
                base.FindButtonByID("btnPrev").IsVisible = true;
            }
            if (this.activeStage == this.stageCodes.Count - 1)
            {
                base.FindButtonByID("btnNext").IsVisible = false;
            }
            else
            {
                base.FindButtonByID("btnNext").IsVisible = true;
            }
            this.passedlevel = 0;
            for (int i = 0; i < 21; i++)
            {
                if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage], i + 1))
                {
                    this.passedlevel++;
                }
            }
            this.isstagelocked = false;
            if (this.activeStage != 0)
            {
                this.isstagelocked = true;
                if (this.theGame.gameSetting.IsLevelPassed(this.stageCodes[this.activeStage - 1], 21))
                {
                    this.isstagelocked = false;
                }
            }
        }

        /// <summary>
        /// No per-frame logic of its own; every state change on this screen comes from the button
        /// click handlers.
        /// </summary>
        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, this.theGame.globalTransformation);
            // Full-screen background of the shown stage, drawn at the origin.
            spriteBatch.Draw(this.texture_stages[this.activeStage], Vector2.Zero, Color.White);

            // Each text is drawn twice: first in black shifted 2 pixels right and down as a
            // shadow, then in its main color on top.
            DrawingTools.DrawString(spriteBatch, this.theGame.font, this.title, new Rectangle(2, 52, 480, 30), Alignment.Center, Color.Black, 1f);
            DrawingTools.DrawString(spriteBatch, this.theGame.font, this.title, new Rectangle(0, 50, 480, 30), Alignment.Center, Color.White, 1f);

            DrawingTools.DrawString(spriteBatch, this.theGame.font, this.passedlevel.ToString() + "/21", new Rectangle(2, 102, 480, 30), Alignment.Center, Color.Black, 0.9f);
            DrawingTools.DrawString(spriteBatch, this.theGame.font, this.passedlevel.ToString() + "/21", new Rectangle(0, 100, 480, 30), Alignment.Center, Color.Yellow, 0.9f);
            // Lock picture at a fixed spot while the previous stage's level 21 is not passed.
            if (this.isstagelocked)
            {
                spriteBatch.Draw(this.texture_locked, new Vector2(170f, 162f), Color.White);
            }
            theGame.Draw_HudInfo();

            // Called while the batch begun above is still open; the batch is ended only
            // afterwards.
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }
    }
}
