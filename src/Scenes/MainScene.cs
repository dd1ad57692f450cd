/*
 * Runs the main menu: a physics-driven title drops onto a floor, and its first contact starts a
 * slide-in of five buttons. LoadContent builds a Farseer world holding the title body and three
 * static edges, creates the buttons and wires their clicks to open child windows that receive this
 * scene as Data. Update steps the world every frame but advances the button animation only after
 * the collision handler has set _isopenanimation. When that animation completes, the scene may
 * open the settings window on first launch, or a daily gift window on a new day of the year, and
 * deactivates itself in either case.
 */
namespace Scenes
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using System.Collections.Generic;
    using Engine;
    using Engine.Sprite;
    using Engine.UI;
    using Engine.Window;
    using Engine.Farseer;
    using FarseerPhysics.Dynamics;
    using FarseerPhysics;
    using FarseerPhysics.Factories;
    using Microsoft.Xna.Framework.Media;
    using Scenes.Shop;
    using Scenes.Windows;
    using Exterminator;



    public class MainScene : BaseWindow
    {
        Texture2D backgr_texture;
        Texture2D title_texture;

        /// <summary>
        /// Title body; DrawScreen draws title_texture at its position and rotation, converted to
        /// pixels.
        /// </summary>
        Body body_title;
        /// <summary>
        /// Pivot taken from the same vertex data as the body, so the texture rotates about the
        /// shape's own origin.
        /// </summary>
        Vector2 origin_title;

        Vector2 pos_title = new Vector2(10, 60);

        World world;


        Random random = new Random();

        DailyGiftWindow wnd_dailygift;


        ScreenAnimation sa_open = new ScreenAnimation();

        /// <summary>
        /// Stays false until the title first touches something; it gates sa_open.Update.
        /// </summary>
        bool _isopenanimation = false;

        static EventHandler dy;

        public MainScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider) : base(pTheGame, pTheServiceProvider)
        {

        }

        public override void LoadContent()
        {
            ((Activity)(theGame.activity)).ShowAd();
            backgr_texture = theGame.engineContent.FindTexureByID("menubackgr");
            title_texture = theGame.engineContent.FindTexureByID("title");

            // Gravity points along +y, which is down on screen, so the title falls toward the
            // floor edge.
            world = new World(new Vector2(0f, 10f));

            var contentdata = theGame.engineContent.FindVerticesById("title");
            body_title = PhysicHelper.CreateBodyFromVertices(world, contentdata.Vertics, 1f);
            origin_title = contentdata.Origin;
            body_title.Restitution = 0.5f;
            body_title.Friction = 51.8f;
            body_title.BodyType = BodyType.Dynamic;
            // Starts at y = -50 pixels, above the floor edge at y = 100, so it drops and then
            // bounces with restitution 0.5.
            body_title.Position = ConvertUnits.ToSimUnits(new Vector2(10, -50));
            body_title.OnCollision += body_title_OnCollision;

            // Three static edges, in pixels converted to simulation units: a slope from (-800,0)
            // down to (0,100), a floor at y = 100 from x = -800 to 1480, and a wall at x = 1480
            // rising to y = 0.
            var sdist = 100;
            BodyFactory.CreateEdge(world, ConvertUnits.ToSimUnits(new Vector2(-800, 0)), ConvertUnits.ToSimUnits(new Vector2(0, sdist)));
            BodyFactory.CreateEdge(world, ConvertUnits.ToSimUnits(new Vector2(-800, sdist)), ConvertUnits.ToSimUnits(new Vector2(800 + 680, sdist)));
            BodyFactory.CreateEdge(world, ConvertUnits.ToSimUnits(new Vector2(800 + 680, sdist)), ConvertUnits.ToSimUnits(new Vector2(800 + 680, 0)));

            var clicksound = theGame.engineContent.FindSoundById("snd_click").SoundEffect;

            AddUIButtonComponent(new Engine.UI.Button("btnPlay", theGame, new Rectangle(570, 300, 380, 87), theGame.engineContent.FindTexureByID("button_play"), theGame.engineContent.FindSpriteFontByID("Impact_52"), theGame.gameSetting.Language.MSG_PLAY, new Rectangle(5, 0, 380, 87), 0.9f, Color.White, Color.Black, Alignment.Center, false, clicksound, true, 0.96f) { IsZoomAnim = true, IsZoomNoOrigin = true });
            AddUIButtonComponent(new Engine.UI.Button("btnShop", theGame, new Rectangle(540, 420, 380, 87), theGame.engineContent.FindTexureByID("button_shop"), theGame.engineContent.FindSpriteFontByID("Impact_52"), theGame.gameSetting.Language.MSG_SHOP, new Rectangle(5, 0, 380, 87), 0.9f, Color.White, Color.Black, Alignment.Center, false, clicksound, true, 0.961f) { IsZoomAnim = true, IsZoomNoOrigin = true });
            AddUIButtonComponent(new Engine.UI.Button("btnSetting", theGame, new Rectangle(34, 935, 76, 77), theGame.engineContent.FindTexureByID("button_settings"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("btnBuyCoin", theGame, new Rectangle(134, 935, 76, 77), theGame.engineContent.FindTexureByID("button_buycoin"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound) { IsZoomAnim = true });
            AddUIButtonComponent(new Engine.UI.Button("btnVote", theGame, new Rectangle(234, 935, 76, 77), theGame.engineContent.FindTexureByID("button_vote"), null, null, new Rectangle(0, 0, 0, 0), 0.45f, Color.White, Color.Black, Alignment.Center, false, clicksound) { IsZoomAnim = true });

            // Play, Shop and Buy Coin deactivate this scene before adding the next window; passing
            // this as Data lets that window reach back to this scene.
            FindButtonByID("btnPlay").OnClick += (object s, EventArgs e) => {
                DeactivateWindow();
                theGame.Windows.Add(new StageScene(theGame, theServiceProvide) { ID = "stages", Data = this });
            };

            FindButtonByID("btnShop").OnClick += (object s, EventArgs e) => {
               DeactivateWindow();
                theGame.Windows.Add(new ShopMainScene(theGame, theServiceProvide) { ID = "shop" , Data = this});
            };

            // Settings adds its window first and then calls DeactivateWindow(true), the same order
            // the completion handler uses.
            FindButtonByID("btnSetting").OnClick += (object s, EventArgs e) => {
                theGame.Windows.Add(new SettingsScene(theGame, theServiceProvide) { ID = "settings", Data = this });
                DeactivateWindow(true);
            };

            FindButtonByID("btnBuyCoin").OnClick += (object s, EventArgs e) => {
                DeactivateWindow();
                theGame.Windows.Add(new ShopCoinScene(theGame, theServiceProvide) { ID = "shopcoin", Data = this });
            };


            FindButtonByID("btnVote").OnClick += (object s, EventArgs e) => {
                (theGame.activity as Activity).OpenRating();
            };


            

            

            // Each element gives a button a direction and an end position: the two large buttons
            // move left to right and the three small ones bottom to top, all at Speed 2500.
            sa_open.Elements.Add(new AnimElement() { Elemement = this.FindButtonByID("btnPlay"), 
                AnimationType = enumAnimType.atLeftToRight, Speed = 2500, StartPos = Vector2.Zero, EndPos = new Vector2(90, 300), IsDone = false});
            sa_open.Elements.Add(new AnimElement()
            {
                Elemement = this.FindButtonByID("btnShop"),
                AnimationType = enumAnimType.atLeftToRight, Speed = 2500, StartPos = Vector2.Zero, EndPos = new Vector2(60, 420), IsDone = false
            });
            sa_open.Elements.Add(new AnimElement()
            {
                Elemement = this.FindButtonByID("btnSetting"),
                AnimationType = enumAnimType.atBottomToTop, Speed = 2500, StartPos = Vector2.Zero, EndPos = new Vector2(34, 635), IsDone = false
            });
            sa_open.Elements.Add(new AnimElement()
            {
                Elemement = this.FindButtonByID("btnBuyCoin"),
                AnimationType = enumAnimType.atBottomToTop, Speed = 2500, StartPos = Vector2.Zero, EndPos = new Vector2(134, 615), IsDone = false
            });
            sa_open.Elements.Add(new AnimElement()
            {
                Elemement = this.FindButtonByID("btnVote"),
                AnimationType = enumAnimType.atBottomToTop, Speed = 2500, StartPos = Vector2.Zero, EndPos = new Vector2(264, 635), IsDone = false
            });
            sa_open.OnAnimationComplete += (object s, EventArgs e) => {
                // Clearing the flag stops further sa_open updates once the animation has finished.
                _isopenanimation = false;


                // On first launch the flag is cleared and saved before the settings window opens,
                // so later launches take the else branch.
                if (theGame.gameSetting.IsTheFirst)
                {
                    theGame.gameSetting.IsTheFirst = false;
                    theGame.gameSetting.SaveSettings();
                    theGame.Windows.Add(new SettingsScene(theGame, theServiceProvide) { ID = "settings", Data = this });
                    DeactivateWindow(true);
                }
                else
                {
                    if (theGame.PlayerData.IsTeached)
                    {
                        // Example: with LastDayOfYear 45 on the 46th day of the year, the gift
                        // window opens and 46 is stored, so a later load of this scene on the same
                        // day shows nothing.
                        if (theGame.gameSetting.LastDayOfYear != DateTime.Today.DayOfYear)
                        {
                            theGame.gameSetting.LastDayOfYear = DateTime.Today.DayOfYear;
                            theGame.gameSetting.SaveSettings();

                            theGame.Windows.Add(new DailyGiftWindow(theGame, theServiceProvide) { ID = "settings", Data = this });
                            DeactivateWindow(true);
                        }
                    }
                }
            };

            // Forces a collection over every generation before the base content load.
            System.GC.Collect(GC.MaxGeneration);
            base.LoadContent();
        }

        /// <summary>
        /// Unsubscribes itself so only the first contact starts the button animation; returning
        /// true keeps the contact, so the title still lands and bounces.
        /// </summary>
        private bool body_title_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            body_title.OnCollision -= body_title_OnCollision;
            _isopenanimation = true;
            return true;
        }

        /// <summary>
        /// Rebuilds the Play and Shop captions from the current Language on each activation,
        /// because SettingsScene calls ChangeLang and then reactivates this scene.
        /// </summary>
        public override void ActivateWindow()
        {
            FindButtonByID("btnPlay").Caption = theGame.gameSetting.Language.MSG_PLAY;
            FindButtonByID("btnPlay").PrepareTexture();
            FindButtonByID("btnShop").Caption = theGame.gameSetting.Language.MSG_SHOP;
            FindButtonByID("btnShop").PrepareTexture();
            base.ActivateWindow();
        }

        public override void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {
            // Converts the millisecond component of the frame time to seconds; for example, 16 ms
            // gives a 0.016 s step.
            world.Step(gameTime.ElapsedGameTime.Milliseconds * 0.001f);

            if(_isopenanimation)
            {
                sa_open.Update(gameTime);
            }

            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }

        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);
            spriteBatch.Draw(backgr_texture, Vector2.Zero, Color.White);
            spriteBatch.Draw(title_texture, ConvertUnits.ToDisplayUnits(body_title.Position), null, Color.White, body_title.Rotation, origin_title, 1f, SpriteEffects.None, 0);

            // base.DrawScreen draws inside this Begin/End pair, so the buttons share the global
            // transform and appear over the background and title.
            base.DrawScreen(gameTime, spriteBatch);
            spriteBatch.End();
        }


        /// <summary>
        /// The title body is removed from the world and disposed before the world is cleared;
        /// body_title and world are null afterwards, so Update and DrawScreen cannot run after
        /// this.
        /// </summary>
        public override void Dispose()
        {
            world.BodyList.Remove(body_title);

            body_title.Dispose();
            body_title = null;
            world.Clear();
            world = null;

            sa_open.OnAnimationComplete -= (object s, EventArgs e) => {

            };

            sa_open = null;
            
            base.Dispose();
        }
    }
}
