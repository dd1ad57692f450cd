/*
 * Shows a modal settings window where the player edits sound, music and language, then either
 * commits or drops those edits. LoadContent copies the current settings into local fields, finds
 * the language's position in Engine.Language.LangCodes and builds six buttons. The arrow buttons
 * call ChangeLang immediately, so the window's texts switch to the chosen language, while the
 * sound and music toggles only flip local flags. Submit writes all three values to gameSetting,
 * saves them and starts or stops music. Both Submit and Close reactivate the opener passed in
 * Data, remove this window and dispose it.
 */
namespace Scenes
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using Engine;
    using Engine.Sprite;
    using Engine.UI;
    using Engine.Window;
    using System.Collections.Generic;
    using Exterminator;

    public class SettingsScene : BaseWindow
    {

        Texture2D texture_blank;
        Texture2D texture_window;
        Texture2D texture_flag;

        /// <summary>
        /// c colours the window title and b colours the labels and language name.
        /// </summary>
        Color c = new Color(255, 249, 231);
        Color b = new Color(23, 25, 22);

        Vector2 pos_window = new Vector2(20, 115);
        Vector2 pos_flag = new Vector2(188, 187);

        SpriteFont font52;

        /// <summary>
        /// Working copies of the sound and music settings; gameSetting keeps its old values until
        /// Submit.
        /// </summary>
        bool _issoundon = false;
        bool _ismusicon = false;
        string lang;
        /// <summary>
        /// Index into both LangCodes and Langs for the language shown; it stays -1 until
        /// LoadContent finds Lang.
        /// </summary>
        int langinx = -1;

        public SettingsScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider) : base(pTheGame, pTheServiceProvider)
        {

        }

        public override void LoadContent()
        {
            _issoundon = theGame.gameSetting.IsSound;
            _ismusicon = theGame.gameSetting.IsMusic;
            lang = theGame.gameSetting.Lang;

            // A linear search in which the first matching code wins.
            for(int i  = 0; i < Engine.Language.LangCodes.Length; i++)
            {
                if(lang == Engine.Language.LangCodes[i])
                {
                    langinx = i;
                    break;
                }
            }

            font52 = theGame.engineContent.FindSpriteFontByID("Impact_52");
            texture_window = theGame.engineContent.FindTexureByID("wnd_window");
            texture_blank = theGame.engineContent.FindTexureByID("blank");
            // The flag texture is looked up by language code, using the same "flag_" prefix as the
            // arrow handlers.
            texture_flag = theGame.engineContent.FindTexureByID("flag_" + lang);

            var clicksound = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            // Toggle textures start from the saved values, as button_on or button_off.
            AddUIButtonComponent(new Engine.UI.Button("btnSound", theGame, new Rectangle(246, 395, 100, 44), theGame.engineContent.FindTexureByID("button_" + (_issoundon ? "on" : "off")), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));
            AddUIButtonComponent(new Engine.UI.Button("btnMusic", theGame, new Rectangle(246, 338, 100, 44), theGame.engineContent.FindTexureByID("button_" + (_ismusicon ? "on" : "off")), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));
            AddUIButtonComponent(new Engine.UI.Button("btnLeft", theGame, new Rectangle(120, 212, 41, 60), theGame.engineContent.FindTexureByID("button_arrowleft"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));
            AddUIButtonComponent(new Engine.UI.Button("btnRight", theGame, new Rectangle(325, 212, 41, 60), theGame.engineContent.FindTexureByID("button_arrowright"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));
            AddUIButtonComponent(new Engine.UI.Button("btnClose", theGame, new Rectangle(67, 472, 52, 53), theGame.engineContent.FindTexureByID("button_close"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));
            AddUIButtonComponent(new Engine.UI.Button("btnSubmit", theGame, new Rectangle(363, 452, 81, 80), theGame.engineContent.FindTexureByID("button_equiped"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound));

            // Only the local flag and this button's texture change here; nothing is written to
            // gameSetting.
            FindButtonByID("btnSound").OnClick += (object s, EventArgs e) => {
                if(_issoundon)
                {
                    _issoundon = false;
                    (s as Engine.UI.Button).Texture = theGame.engineContent.FindTexureByID("button_off");
                }
                else
                {
                    _issoundon = true;
                    (s as Engine.UI.Button).Texture = theGame.engineContent.FindTexureByID("button_on");
                }
            };

            FindButtonByID("btnMusic").OnClick += (object s, EventArgs e) => {
                if (_ismusicon)
                {
                    _ismusicon = false;
                    (s as Engine.UI.Button).Texture = theGame.engineContent.FindTexureByID("button_off");
                }
                else
                {
                    _ismusicon = true;
                    (s as Engine.UI.Button).Texture = theGame.engineContent.FindTexureByID("button_on");
                }
            };

            // Steps back through LangCodes and wraps from 0 to the last index; for example, with 5
            // codes, index 0 goes to 4.
            FindButtonByID("btnLeft").OnClick += (object s, EventArgs e) => {
                
                if(langinx == 0)
                {
                    langinx = Engine.Language.LangCodes.Length-1;
                }
                else
                {
                    langinx--;
                }

                texture_flag = theGame.engineContent.FindTexureByID("flag_" + Engine.Language.LangCodes[langinx]);
                // ChangeLang previews the language now, while gameSetting.Lang is written only in
                // Submit, which is what lets Close restore it.
                theGame.gameSetting.ChangeLang(Engine.Language.LangCodes[langinx]);
            };

            FindButtonByID("btnRight").OnClick += (object s, EventArgs e) => {

                // Steps forward and wraps from the last index back to 0.
                if (langinx == Engine.Language.LangCodes.Length - 1)
                {
                    langinx = 0;
                }
                else
                {
                    langinx++;
                }

                texture_flag = theGame.engineContent.FindTexureByID("flag_" + Engine.Language.LangCodes[langinx]);
                theGame.gameSetting.ChangeLang(Engine.Language.LangCodes[langinx]);
            };

            // Close discards the sound, music and language edits. The opener is reactivated only
            // when Data is a BaseWindow.
            FindButtonByID("btnClose").OnClick += (object s, EventArgs e) => {
                theGame.gameSetting.ChangeLang(theGame.gameSetting.Lang);
                if (Data != null && Data is BaseWindow)
                {
                    (Data as BaseWindow).ActivateWindow();
                }
                theGame.Windows.Remove(this);
                Dispose();
            };

            FindButtonByID("btnSubmit").OnClick += (object s, EventArgs e) => {

                // Lang is assigned before ChangeLang so that the applied language and the saved
                // setting agree.
                theGame.gameSetting.Lang = Engine.Language.LangCodes[langinx];
                theGame.gameSetting.IsSound = _issoundon;
                theGame.gameSetting.IsMusic = _ismusicon;
                theGame.gameSetting.SaveSettings();

                theGame.gameSetting.ChangeLang(theGame.gameSetting.Lang);

                // Music follows the new setting at once, while the sound flag is only stored.
                if(theGame.gameSetting.IsMusic)
                {
                    theGame.PlayMusic();
                }
                else
                {
                    theGame.StopMusic();
                }


                // The opener is reactivated after ChangeLang, so MainScene rebuilds its captions
                // in the new language.
                if (Data != null && Data is BaseWindow)
                {
                    (Data as BaseWindow).ActivateWindow();
                }
                // Removing and then disposing ends this window, and it is not used again
                // afterwards.
                theGame.Windows.Remove(this);
                Dispose();
            };



            base.LoadContent();
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
            // A blank texture at 70% opacity dims the scene underneath.
            spriteBatch.Draw(texture_blank, Vector2.Zero, Color.White * 0.7f);
            spriteBatch.Draw(texture_window, pos_window, Color.White);
            // The flag is drawn at 0.4 scale from its top-left corner.
            spriteBatch.Draw(texture_flag, pos_flag, null, Color.White, 0f, Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            // The language name comes from Langs at the same index as the code in LangCodes, so
            // the two arrays have to stay aligned.
            DrawingTools.DrawString(spriteBatch, font52, Engine.Language.Langs[langinx], new Rectangle(42, 280, 395, 40), Alignment.Center, b, 0.7f);
            // These texts use whichever Language is currently applied, so an arrow click retitles
            // the window at once.
            DrawingTools.DrawString(spriteBatch, font52, theGame.gameSetting.Language.MSG_SETTINGS, new Rectangle(22, 124, 430, 40), Alignment.Center, c, 0.9f);

            DrawingTools.DrawString(spriteBatch, font52, theGame.gameSetting.Language.MSG_SOUND, new Rectangle(100, 393, 100, 50), Alignment.Center, b, 0.7f);
            DrawingTools.DrawString(spriteBatch, font52, theGame.gameSetting.Language.MSG_MUSIC, new Rectangle(100, 337, 100, 50), Alignment.Center, b, 0.7f);

            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
