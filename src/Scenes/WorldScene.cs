/*
 * Runs one playable level as a window. The constructor loads the sounds and calls CreateLevel,
 * which reads a level text file, builds the Farseer world and floor, the player and helper
 * windows, and pools of idle enemies, then bakes the static HUD into a render target. Each frame,
 * Update advances animations, timers, the wave manager, the player, the physics step, the weather
 * and every slot of the gameObject array, then checks for victory or rolls for gifts. DrawScreen
 * paints the baked background, the scene, the HUD and any open window. OnCollision turns physics
 * contacts into hits, landings and rewards, while Close, CloseAndShop, NextLevel and ResetGame
 * tear the scene down and rebuild menus or a level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Engine;
using Engine.Window;
using Engine.Objects;
using Engine.Objects.Player;
using Engine.Objects.Enemies;
using Engine.Sprite;
using Sprite.Enemies;
using Engine.UI;
using Scenes.Windows;
using X2DPE;
using FarseerPhysics;
using  FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Common;
using System.IO;
using Plane = Engine.Objects.Enemies.Plane;

namespace Scenes
{
    /// <summary>
    /// Holds all state of the level in progress: physics world, player, object pools, HUD
    /// animations, timers and the three overlay windows (turret panel, level end, pause), which it
    /// updates and draws itself rather than adding them to theGame.Windows.
    /// </summary>
    public class WorldScene : BaseWindow
    {
        #region VARIABLES

        /// <summary>
        /// Level number inside the stage. CreateLevel formats it with two digits in the data file
        /// name, and NextLevel adds one and wraps 22 back to 1 of the next stage.
        /// </summary>
        public int levelNo;
        /// <summary>
        /// Stage letter. Close and CloseAndShop map B, C, D and E to StageScene indexes 1 to 4,
        /// with anything else giving 0. Stage A levels 1 to 3 never reach the gift rolls in
        /// CheckGiftState.
        /// </summary>
        public string stageNo;

        /// <summary>
        /// Set from the [BACKGROUND] section of the level file and drawn only into render_backgr,
        /// never per frame.
        /// </summary>
        Texture2D texture_backgr;
        /// <summary>
        /// Optional overlay taken from the lines before [WEATHER]. When those lines are missing it
        /// stays null and DrawLevelScene skips it.
        /// </summary>
        Texture2D texture_clouds;

        /// <summary>
        /// A 480×800 target holding the background picture and the parts of the HUD that do not
        /// change. DrawScreen draws nothing while it is null.
        /// </summary>
        RenderTarget2D render_backgr;

        /// <summary>
        /// Recreated by CreateLevel with gravity (0, 10). ResetGame and Dispose clear it and set it
        /// to null, so nothing may step it after those calls.
        /// </summary>
        public World world { get; private set; }

        /// <summary>
        /// The three edge bodies of the floor. They are kept so ResetGame and Dispose can remove
        /// them from world before clearing it.
        /// </summary>
        public List<Body> _bodyFloor = new List<Body>();

        /// <summary>
        /// CreateLevel resets this to false. Close reads it to pick the tutorial path that ends in
        /// the turret shop.
        /// </summary>
        public bool IsVictorty;
        public bool IsTanyaActive;
        public bool IsJeepActive;

        /// <summary>
        /// Created later on the UI thread by CreateLevel. Update and DrawScreen skip the whole
        /// frame while it is null.
        /// </summary>
        public Player player { get; private set; }

        /// <summary>
        /// Pools of idle objects built by CreateLevel. The Find... methods hand out the first idle
        /// entry that matches. ResetGame sets these lists to null, and CreateLevel recreates them
        /// through its null checks.
        /// </summary>
        public List<Soldier> _tempSoldierGameObject = new List<Soldier>();
        public List<GameObject> _tempTextGameObject = new List<GameObject>();
        public List<GameObject> _tempPlanes = new List<GameObject>();
        public List<GameObject> _tempHelis = new List<GameObject>();
        public List<GameObject> _tempMissiles = new List<GameObject>();

        /// <summary>
        /// Width in pixels of the inner life bar. DrawHud draws it at this width, in red when it is
        /// 60 or below; 100 fills the bar.
        /// </summary>
        public int lifeb = 100;

        /// <summary>
        /// Each sound is created once, as a single instance, in the constructor. It is played
        /// through theGame.PlaySound.
        /// </summary>
        private SoundEffectInstance snd_condition;
        public SoundEffectInstance snd_bomb;
        public SoundEffectInstance snd_bomb2;
        public SoundEffectInstance snd_rocket;
        public SoundEffectInstance snd_molotov;
        public SoundEffectInstance snd_whistle;
        public SoundEffectInstance snd_hitmetal;
        public SoundEffectInstance snd_wolf;
        public SoundEffectInstance snd_wolfattack;
        public SoundEffectInstance snd_nuke;
        public SoundEffectInstance snd_reload;
        /// <summary>
        /// Four instances, filled from four separate clips in the constructor.
        /// </summary>
        public SoundEffectInstance[] snd_tanya = new SoundEffectInstance[4];

        /// <summary>
        /// Y origin of the magazine row. Rounds are drawn 20 pixels below it, at x = 255 + 5 per
        /// round, both in RenderBackground and in DrawHud.
        /// </summary>
        int pos_magaziney = 628;
        Vector2 pos_lifesembol = new Vector2(5, 4);
        Vector2 pos_lifebarouter = new Vector2(16, 6);

        public bool isweather = false;

        Texture2D texture_hudlifesembol;

        Texture2D texture_lifebarouter;
        Texture2D texture_lifebarinner;
        Texture2D texture_lifebarinnerred;

        Texture2D texture_ammocnt;
        Texture2D texture_magazine_bullete;
        Texture2D texture_magazine_bullet;
        Texture2D texture_ammoback;

        Texture2D texture_hud_dblpwr;
        Texture2D texture_hud_drill;
        Texture2D texture_hud_shield;
        Texture2D texture_hud_wolf;
        Texture2D texture_hud_Extra;

        /// <summary>
        /// -1 means no bomb is chosen. While the bomb area is shown, TouchControl reads it as a
        /// one-based bomb number, so 3 spends Bombs[2].
        /// </summary>
        public int selectedItemInx = -1;

        TurretSelectionWindow wnd_turretpanel;
        LevelEndWindow wnd_levelend;
        PauseWindow wnd_pausewind;

        /// <summary>
        /// Set by TouchControl on a drop and cleared in DrawScreen once the touch animation
        /// finishes. While set, TouchControl ignores all touches.
        /// </summary>
        AnimationPlayer spriteTouch = new AnimationPlayer();
        bool istouched = false;
        Vector2 pos_touch;
        /// <summary>
        /// Rotation and scaling origin for the touch animation when it is drawn at pos_touch.
        /// </summary>
        Vector2 originTouch = new Vector2(27.3f, 27.3f);

        Texture2D texture_bombarea;
        public bool isShowBombArea = false;
        /// <summary>
        /// Counts down from 0.7 to 0 and then restarts. Update copies it into color_BombAreaAlpha
        /// first, so the yellow area fades from 70% to clear and pops back about every 0.7 s.
        /// </summary>
        float wait_BombAreaBlinkTime = 0;
        float color_BombAreaAlpha = 0;
        

        /// <summary>
        /// Together these three containers place the extra-mode icon: DrawHud takes X from
        /// animEContainer1, Y from animEContainer2 and the scale from animEContainer's Zoom.
        /// </summary>
        AnimationObjectContainer animEContainer = new AnimationObjectContainer();
        AnimationObjectContainer animEContainer1 = new AnimationObjectContainer();
        AnimationObjectContainer animEContainer2 = new AnimationObjectContainer();
        Engine.Sprite.ScreenAnimation sa_ExtraMode = new ScreenAnimation();
        /// <summary>
        /// Seconds left of the active extra. In the last 5 seconds, wait_BlinkExtra toggles the
        /// icon colour every 0.1 s.
        /// </summary>
        float wait_ExtrasTime = 0;
        float wait_BlinkExtra = 0;
        /// <summary>
        /// Only one extra can run at a time. ActivateExtra returns early unless this is emNone, and
        /// Update sets it back when the time runs out.
        /// </summary>
        public ExtraMode activeExtraMode = ExtraMode.emNone;
        Vector2 originExtra;
        Color hud_extracolor = Color.White;

        public WaveManager wavemanager;

        /// <summary>
        /// A fixed set of 100 slots for live objects, where a null slot is free. Update frees a
        /// slot once its object reports IsNasted.
        /// </summary>
        public GameObject[] gameObject = new GameObject[100];

        /// <summary>
        /// The sunburst drawn behind an earned item, at five times the item icon's zoom.
        /// </summary>
        private AnimationPlayer spriteSunBurst = new AnimationPlayer();
        Vector2 originSunBurst = new Vector2(62, 62);

        Texture2D itemEarnedTexture;
        Vector2 originItemEarned;
        bool isItemEarned;

        ParticleComponent particleComponent;

        #region DYNAR
        /// <summary>
        /// Drives animTextContainer.Zoom, which DrawScreen uses as the text scale of the level
        /// caption until the animation completes.
        /// </summary>
        ScreenAnimation sa_levelname = new ScreenAnimation();
        Engine.Sprite.AnimationObjectContainer animTextContainer = new AnimationObjectContainer();

        /// <summary>
        /// Moves and scales the earned-item icon through animIContainer (zoom) and animIContainer1
        /// (position).
        /// </summary>
        ScreenAnimation sa_ItemEarned = new ScreenAnimation();
        AnimationObjectContainer animIContainer = new Engine.Sprite.AnimationObjectContainer();
        AnimationObjectContainer animIContainer1 = new Engine.Sprite.AnimationObjectContainer();
        #endregion

        /// <summary>
        /// Once set, Update counts wait_defeatTime down and then opens the level-end window as a
        /// defeat. The fire button ignores touches while it is set.
        /// </summary>
        public bool startDefeatMode = false;
        float wait_defeatTime = 4;

        /// <summary>
        /// collectedCoinsx holds four times the coin count, and GetCoin divides it back down.
        /// collectedCoinsy keeps the quotient after each AddCoins or DecreaseCoins.
        /// </summary>
        public int collectedCoinsx = 0;
        public int collectedCoinsy = 0;

        /// <summary>
        /// Seconds during which Update skips wavemanager.Update. It falls to 0 and stays there.
        /// </summary>
        public float wait_frozenwaves = 0;

        public Random random = new Random();
        /// <summary>
        /// Random non-heal gifts left for the level. Each gift given lowers it by one, and none are
        /// given once it reaches 0.
        /// </summary>
        private int givedGifts = 3;
        /// <summary>
        /// At 3 no heal gift has been given yet, and the first one uses a generous rule. Any other
        /// value switches CheckGiftState to a 1-in-1349 roll.
        /// </summary>
        private int givedHealGift = 3;
        /// <summary>
        /// The first gift check comes 10 seconds into play, and later checks come every 5 seconds.
        /// </summary>
        private float wait_giftConditionTime = 10;
        #endregion

        #region METHODS
        /// <summary>
        /// Stores stage and level before anything else, because CreateLevel builds the data file
        /// path from them.
        /// </summary>
        public WorldScene(GameEngine pTheGame, IServiceProvider pTheServiceProvider, string pStageNo, int pLevelNo)
            : base(pTheGame, pTheServiceProvider)
        {
            levelNo = pLevelNo;
            stageNo = pStageNo;

            // Looks each clip up by id in the engine content and creates one playable instance of
            // it.
            snd_condition = theGame.engineContent.FindSoundById("snd_condition").SoundEffect.CreateInstance();
            snd_bomb = theGame.engineContent.FindSoundById("snd_bomb1").SoundEffect.CreateInstance();
            snd_bomb2 = theGame.engineContent.FindSoundById("snd_bomb3").SoundEffect.CreateInstance();
            snd_rocket = theGame.engineContent.FindSoundById("snd_gun7").SoundEffect.CreateInstance();
            snd_molotov = theGame.engineContent.FindSoundById("snd_molotov").SoundEffect.CreateInstance();
            snd_whistle = theGame.engineContent.FindSoundById("snd_whistle").SoundEffect.CreateInstance();
            snd_hitmetal = theGame.engineContent.FindSoundById("snd_hitmetal").SoundEffect.CreateInstance();
            snd_wolf = theGame.engineContent.FindSoundById("snd_wolf").SoundEffect.CreateInstance();
            snd_wolfattack = theGame.engineContent.FindSoundById("snd_wolfattack").SoundEffect.CreateInstance();
            snd_nuke = theGame.engineContent.FindSoundById("snd_nuke").SoundEffect.CreateInstance();
            snd_reload = theGame.engineContent.FindSoundById("snd_reload").SoundEffect.CreateInstance();
            snd_tanya[0] = theGame.engineContent.FindSoundById("snd_tanya1").SoundEffect.CreateInstance();
            snd_tanya[1] = theGame.engineContent.FindSoundById("snd_tanya2").SoundEffect.CreateInstance();
            snd_tanya[2] = theGame.engineContent.FindSoundById("snd_tanya3").SoundEffect.CreateInstance();
            snd_tanya[3] = theGame.engineContent.FindSoundById("snd_tanya4").SoundEffect.CreateInstance();
            
            // Runs last, so that every sound the level's objects may play already exists.
            CreateLevel();
        }
        #endregion

        #region RENDER BACKGROUND
        /// <summary>
        /// Bakes the background and the fixed HUD parts into render_backgr once, instead of drawing
        /// them every frame. It reads player.Turret and the HUD textures, so those must be set
        /// first. FireCount and the "--" marker are baked in, so the target has to be rendered
        /// again when the active turret changes.
        /// </summary>
        public void RenderBackground()
        {
            // Frees the previous target so that repeated calls do not pile up render targets.
            if (render_backgr != null)
                render_backgr.Dispose();

            render_backgr = null;

            theGame.GraphicsDevice.Clear(Color.Transparent);
            render_backgr = new RenderTarget2D(theGame.GraphicsDevice, 480, 800, false,
            SurfaceFormat.Color,
            DepthFormat.None);
            // Every draw from here on goes into the target. The reset to null at the end sends
            // later drawing back to the screen; without it, the frame would render into this
            // texture.
            theGame.GraphicsDevice.SetRenderTarget(render_backgr);
            theGame.GraphicsDevice.Clear(Color.Transparent);
            theGame.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            theGame.GraphicsDevice.BlendState = BlendState.AlphaBlend;


            using (var spritbatch = new SpriteBatch(theGame.GraphicsDevice))
            {
                // Immediate sorting draws in call order, so the background must come first and the
                // HUD parts after it.
                spritbatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, null);

                spritbatch.Draw(texture_backgr, Vector2.Zero, Color.White);
                #region HUD
                // Only the frame of the life bar is baked in. DrawHud draws the inner bar each
                // frame at width lifeb.
                spritbatch.Draw(texture_lifebarouter, pos_lifebarouter, Color.White * 0.6f);
                spritbatch.Draw(texture_hudlifesembol, pos_lifesembol, Color.White);

                // The coin icon at one fifth scale. DrawHud writes the count next to it each
                // frame, at x 21–22.
                spritbatch.Draw(theGame.texture_hudcoin, new Vector2(2, 24), null, Color.White, 0, Vector2.Zero, 0.2f, SpriteEffects.None, 0f);

                // Button art is baked at the same rectangles the buttons get in LoadContent. Those
                // buttons, apart from pause, have no texture of their own.
                spritbatch.Draw(theGame.engineContent.FindTexureByID("button_controlleft"), new Rectangle(6, 635, 100, 92), Color.White);
                spritbatch.Draw(theGame.engineContent.FindTexureByID("button_controlright"), new Rectangle(115, 635, 100, 92), Color.White);
                spritbatch.Draw(theGame.engineContent.FindTexureByID("button_controlfire"), new Rectangle(356, 603, 122, 123), Color.White);

                spritbatch.Draw(texture_ammoback, new Vector2(248, 647), null, Color.White * 0.94f, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spritbatch.Draw(texture_ammocnt, new Vector2(208, 636), null, Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0f);

                // Draws one empty round per shot in the magazine. DrawHud later draws the filled
                // rounds on the same spots, so any spent rounds show as empty.
                for (int i=0;i<player.Turret.turret.FireCount;i++)
                    spritbatch.Draw(texture_magazine_bullete, new Vector2(5 * i + 255, pos_magaziney + 20), null, Color.White, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0f);
                
                // An Amount of -1 means unlimited ammo. It shows a fixed "--" with a 1-pixel
                // shadow, while a limited count is drawn per frame by DrawHud.
                if (player.Turret.turret.Amount == -1)
                {
                    DrawingTools.DrawString(spritbatch, theGame.font, "--", new Rectangle(208, 647, 53, 26), Alignment.Center, Color.DarkGoldenrod, 0.7f);
                    DrawingTools.DrawString(spritbatch, theGame.font, "--", new Rectangle(207, 646, 53, 26), Alignment.Center, Color.WhiteSmoke, 0.7f);
                }
                #endregion
                spritbatch.End();
            }

            theGame.GraphicsDevice.SetRenderTarget(null);
            

        }
        #endregion

        #region WEATHER
        /// <summary>
        /// Sets up rain particles. Update and DrawScreen use particleComponent only while isweather
        /// is true.
        /// </summary>
        private void CreateWeather(int pWeatherType)
        {
            // Any weather type turns the particle path on, even when no active emitter is added.
            isweather = true;


            particleComponent = new ParticleComponent();

            if (particleComponent.particleEmitterList == null)
            {
                particleComponent.particleEmitterList = new List<Emitter>();
            }

            List<Emitter> emittersList = particleComponent.particleEmitterList;
            // The first emitter starts inactive. It is in the list for every weather type, so the
            // list is never empty once isweather is set.
            Emitter rainEmitter = new Emitter()
            {
                TextureList = new List<Texture2D>() { theGame.engineContent.FindTexureByID("raindrop") },
                RandomEmissionInterval = new Helpers.RandomMinMax(8),
                ParticleLifeTime = 2000,
                ParticleDirection = new Helpers.RandomMinMax(0, 359),
                ParticleSpeed = new Helpers.RandomMinMax(0.1f, 1),
                ParticleRotation = new Helpers.RandomMinMax(0, 100),
                RotationSpeed = new Helpers.RandomMinMax(0.015f),
                ParticleFader = new Helpers.ParticleFader(false, true, 1350),
                ParticleScaler = new Helpers.ParticleScaler(false, 0.3f),
                Active = false
            };
            emittersList.Add(rainEmitter);

            // Only type 0 adds the active rain emitter: particles start at 170 degrees with speed
            // 10, live 1400 ms and fade over 800 ms.
            if (pWeatherType == 0)
            {
                Emitter rainEmitter1 = new Emitter()
                {
                    TextureList = { theGame.engineContent.FindTexureByID("raindrop") },
                    RandomEmissionInterval = new Helpers.RandomMinMax(16),
                    ParticleLifeTime = 1400,
                    ParticleDirection = new Helpers.RandomMinMax(170),
                    ParticleSpeed = new Helpers.RandomMinMax(10),
                    ParticleRotation = new Helpers.RandomMinMax(0),
                    RotationSpeed = new Helpers.RandomMinMax(0),
                    ParticleFader = new Helpers.ParticleFader(false, true, 800),
                    ParticleScaler = new Helpers.ParticleScaler(false, 1),
                    Active = true,
                    Opacity = 255

                };
                particleComponent.particleEmitterList.Add(rainEmitter1);

            }

        }
        #endregion

        #region CREATE LEVEL
        /// <summary>
        /// Builds a level from scratch, and is called from the constructor and from ResetGame. The
        /// order matters: WaveManager must exist before the file is parsed, the pools are sized
        /// from the parsed waves, and RenderBackground runs last.
        /// </summary>
        private void CreateLevel()
        {
            IsVictorty = false;

            // Three steps for the caption's zoom: 0 to 1 at 0.4, then 1 to 1.2 at 0.1, then 1.2
            // back to 0 at 0.4. The result pops up, overshoots slightly and shrinks away.
            sa_levelname.Reset();
            sa_levelname.Elements.Clear();
            animTextContainer.Zoom = 0;
            sa_levelname.Elements.Add(new AnimElement() { Elemement = animTextContainer, Speed = 0.4f, AnimationType = Engine.Sprite.enumAnimType.atZoomOut, StartPos = new Vector2(0, 0), EndPos = new Vector2(1, 0), IsDone = false });
            sa_levelname.Elements.Add(new AnimElement() { Elemement = animTextContainer, Speed = 0.1f, AnimationType = Engine.Sprite.enumAnimType.atZoomOut, StartPos = new Vector2(1, 0), EndPos = new Vector2(1.2f, 0), IsDone = false });
            sa_levelname.Elements.Add(new AnimElement() { Elemement = animTextContainer, Speed = 0.4f, AnimationType = Engine.Sprite.enumAnimType.atZoomIn, StartPos = new Vector2(1.2f, 0), EndPos = new Vector2(0, 0), IsDone = false });


            // Gravity is 10 along +Y in simulation units, which is downward on screen.
            world = new World(new Vector2(0, 10));
            // These lists are null after ResetGame and are rebuilt here; a fresh scene already has
            // them from the field initializers.
            if (_tempSoldierGameObject == null)
                _tempSoldierGameObject = new List<Soldier>();
            if (_tempTextGameObject == null)
                _tempTextGameObject = new List<GameObject>();
            if (_tempPlanes == null)
                _tempPlanes = new List<GameObject>();
            if (_tempHelis == null)
                _tempHelis = new List<GameObject>();
            if (_tempMissiles == null)
                _tempMissiles = new List<GameObject>();


            string[] txts;
            // The file name uses the stage letter and a two-digit level, so stage A level 3 reads
            // <root>/LevelData/A/03.txt.
            using (Stream stream = TitleContainer.OpenStream(string.Format("{0}/LevelData/{1}/{2}.txt",
                        theGame.Content.RootDirectory, stageNo, levelNo.ToString("D2"))))
            using (StreamReader sr = new StreamReader(stream))
            {
                // Splits on '\n' only. Each line later drops its '\r', so files with Windows and
                // Unix line endings both parse.
                txts = sr.ReadToEnd().Split('\n');
            }
            List<string[]> strItems = new List<string[]>();


            // Created before parsing, because the [END] section hands its lines to
            // wavemanager.CreateWaves.
            wavemanager = new WaveManager(theGame, this);


            #region READ AND SET MAP

            #region Create Control Objects
            // The overlay windows start hidden and not updating. Update, DrawScreen and the button
            // events switch them on.
            wnd_turretpanel = new TurretSelectionWindow(theGame, theServiceProvide) { IsVisible = false, IsDoUpdate = false, IsEnabled = false };
            wnd_levelend = new LevelEndWindow(theGame, theServiceProvide, this) { IsVisible = false, IsDoUpdate = false, IsEnabled = false };
            wnd_pausewind = new PauseWindow(theGame, theServiceProvide, this) { IsVisible = false, IsDoUpdate = false, IsEnabled = false };
            #endregion

            // The player is created later on the UI thread. Until then Update and DrawScreen
            // return at their player null checks, and RenderBackground also reads player.
            Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() =>
            {
                player = new Player(theGame, this, world, new Vector2(200,570));
                player.CreateTurrets();
                Camera.Instance.MovementType = PlayerMovementType.Idle;
                wnd_turretpanel.Open(player, this);
            });


            // Lines collect in strItems until the next header, and each header consumes the lines
            // gathered before it. In the order BACKGROUND, texture id, CLOUDS, cloud id, WEATHER,
            // type, WAVES, wave rows, END, the [CLOUDS] header takes the background id, [WEATHER]
            // takes the clouds, [WAVES] takes the weather type, and [END] takes the waves.
            for (int i = 0; i < txts.Length; i++)
            {
                string Str1 = txts[i].Replace("\r", "");
                // Blank and whitespace-only lines are skipped, so they neither add items nor break
                // a section.
                if (Str1.Trim() != "")
                {
                    if (Str1 == "[BACKGROUND]")
                    {
                        strItems.Clear();
                    }
                    else if (Str1 == "[CLOUDS]")
                    {
                        // Reads strItems[0][0] without a count check, so at least one line must
                        // follow [BACKGROUND].
                        texture_backgr = theGame.engineContent.FindTexureByID(strItems[0][0]);
                        strItems.Clear();
                    }
                    else if (Str1 == "[WEATHER]")
                    {
                        // An empty clouds section leaves texture_clouds as it was, which is null
                        // in a new scene.
                        if (strItems.Count > 0 && strItems[0][0] != "")
                            texture_clouds = theGame.engineContent.FindTexureByID(strItems[0][0]);
                        strItems.Clear();
                    }
                    else if (Str1 == "[WAVES]")
                    {
                        // The single value becomes the weather type, and only 0 adds falling rain.
                        if (strItems.Count > 0 && strItems[0][0] != "")
                            CreateWeather(Convert.ToInt32(strItems[0][0]));
                        strItems.Clear();
                    }
                    else if (Str1 == "[END]")
                    {
                        wavemanager.CreateWaves(strItems);
                        strItems.Clear();
                    }
                    else
                    {
                        string str2 = Str1;
                        // Drops one trailing comma before splitting, so "a,b," gives ["a","b"] and
                        // not an empty last field.
                        if (str2[str2.Length - 1] == ',')
                            str2 = str2.Substring(0, str2.Length - 1);

                        strItems.Add(str2.Split(','));
                    }
                }
            }

            #endregion

            #region Floor

            // Three edges form a U that is wider than the 480-pixel screen: a left wall at x = -50
            // from y 520 to 604, the floor at y = 604 from x -50 to 520, and a right wall at x =
            // 520 back up to 520.
            float groundwide = 604;
            float groundwide1 = -50;
            Body body = BodyFactory.CreateEdge(world,
                ConvertUnits.ToSimUnits(new Vector2(groundwide1, 520)),
                ConvertUnits.ToSimUnits(new Vector2(groundwide1, groundwide)));
            // Cat1 is the category OnCollision treats as ground.
            body.CollisionCategories = Category.Cat1; // yer
            _bodyFloor.Add(body);

            body = BodyFactory.CreateEdge(world,
                ConvertUnits.ToSimUnits(new Vector2(groundwide1, groundwide)),
                ConvertUnits.ToSimUnits(new Vector2(520, groundwide)));
            body.CollisionCategories = Category.Cat1; // yer
            _bodyFloor.Add(body);

            body = BodyFactory.CreateEdge(world,
                ConvertUnits.ToSimUnits(new Vector2(520, groundwide)),
                ConvertUnits.ToSimUnits(new Vector2(520, 520)));
            body.CollisionCategories = Category.Cat1; // yer
            _bodyFloor.Add(body);





            #endregion

            #region Sodliers

            // Collects each distinct soldier number used by "S" waves. Numbers 1, 2, 1 give the
            // list {1, 2}.
            List<int> sn = new List<int>();
            for (int i = 0; i < wavemanager.Waves.Count; i++)
            {
                if (wavemanager.Waves[i].ObjectType == "S" && sn.IndexOf(wavemanager.Waves[i].ObjectNo) == -1)
                    sn.Add(wavemanager.Waves[i].ObjectNo);
            }

            for (int i = 0; i < sn.Count; i++)
            {
                // Each soldier number gets 40 idle soldiers, so two numbers give 80.
                // FinsAvailableSoldierObject returns null once all of one number are active.
                for (int j = 0; j < 40; j++)
                    _tempSoldierGameObject.Add(new Soldier(theGame, world, this, sn[i]) { IsActive = false });
            }
            #endregion

            #region Text Objects

            // Sixty text objects are shared by every floating text; when all are busy,
            // FinsAvailableTextObject returns null.
            for (int i = 0; i < 60; i++)
                _tempTextGameObject.Add(new TextObject(theGame, world, this) { IsActive = false });
            #endregion

            #region Plane, Helis, Missiles

            // Planes, helicopters and missile launchers get one pooled object per matching wave,
            // not one per distinct number.
            for (int i = 0; i < wavemanager.Waves.Count; i++)
            {
                if (wavemanager.Waves[i].ObjectType == "P")
                    _tempPlanes.Add(new Plane(theGame, world, this, wavemanager.Waves[i].ObjectNo) { IsActive = false });
                else if (wavemanager.Waves[i].ObjectType == "HL")
                    _tempHelis.Add(new HelicTransport(theGame, world, this, 3, 20, 3) { IsActive = false });
                else if (wavemanager.Waves[i].ObjectType == "R")
                    _tempMissiles.Add(new MissileLauncher(theGame, world, this) { IsActive = false });
            }

            #endregion

            #region Render Background

            // Runs after parsing, so the background texture and the turret state it bakes in are
            // set.
            RenderBackground();

            // Collect, wait for finalizers, then collect again, so that objects freed by
            // finalizers are also reclaimed before play starts.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            #endregion
        }
        #endregion

        #region LOAD CONTENT
        /// <summary>
        /// Looks up the HUD textures and wires the on-screen controls. The button rectangles match
        /// where RenderBackground draws their art.
        /// </summary>
        public override void LoadContent()
        {
            texture_hudlifesembol = theGame.engineContent.FindTexureByID("hud_lifesembol");
            texture_lifebarinner = theGame.engineContent.FindTexureByID("hud_lifebarinner");
            texture_lifebarinnerred = theGame.engineContent.FindTexureByID("hud_lifebarinnerred");
            texture_lifebarouter = theGame.engineContent.FindTexureByID("hud_lifebarouter");
            texture_ammocnt = theGame.engineContent.FindTexureByID("hud_ammocnt");
            texture_magazine_bullet = theGame.engineContent.FindTexureByID("hud_bullet");
            texture_magazine_bullete = theGame.engineContent.FindTexureByID("hud_bullete");
            texture_bombarea = theGame.engineContent.FindTexureByID("hud_bombarea");
            texture_ammoback = theGame.engineContent.FindTexureByID("hud_ammoback");
            texture_hud_dblpwr = theGame.engineContent.FindTexureByID("hud_dblpwr");
            texture_hud_drill= theGame.engineContent.FindTexureByID("hud_drill");
            texture_hud_shield = theGame.engineContent.FindTexureByID("hud_shield");
            texture_hud_wolf = theGame.engineContent.FindTexureByID("hud_wolf");

            #region Control Buttons Create

            // Left and right are invisible hit areas over the baked arrows, with AlphaColorRate
            // 0.55.
            AddUIButtonComponent(new Button("btnControlLeft", theGame, new Rectangle(6, 635, 100, 92),
                                    null, null, null, new Rectangle(), 0, Color.White, Color.Black, Alignment.Center, false, null) { AlphaColorRate = 0.55f });
            AddUIButtonComponent(new Button("btnControlRight", theGame, new Rectangle(115, 635, 100, 92),
                                   null, null, null, new Rectangle(), 0, Color.White, Color.Black, Alignment.Center, false, null) { AlphaColorRate = 0.55f });
            AddUIButtonComponent(new Button("btnControlFire", theGame, new Rectangle(356, 603, 122, 123),
                                   null, null, null, new Rectangle(), 0, Color.White, Color.Black, Alignment.Center, false, null));
            AddUIButtonComponent(new Button("btnControlPause", theGame, new Rectangle( 400, 3, 63, 59),
                                   theGame.engineContent.FindTexureByID("button_controlpause"), null, null, new Rectangle(), 0, Color.White, Color.Black, Alignment.Center, false, null) { AlphaColorRate = 0.50f });

            #endregion

            // The touch animation is created once. TouchControl rewinds it with FrameIndex 0 for
            // each drop.
            spriteTouch.PlayAnimation(new Animation(theGame.engineContent.FindTexureByID("hud_touch"), 0.01f, false));

            #region Button Events
            Button button = FindButtonByID("btnControlLeft");
            // Movement is shared through Camera.Instance. Holding a side button sets Left or
            // Right, and releasing it returns to Idle.
            button.OnTouching += new EventHandler((object s, EventArgs e) =>
            {
                Camera.Instance.MovementType = PlayerMovementType.Left;
            });
            button.OnStopTouching += new EventHandler((object s, EventArgs e) =>
            {
                Camera.Instance.MovementType = PlayerMovementType.Idle;
            });

            button = FindButtonByID("btnControlRight");
            button.OnTouching += new EventHandler((object s, EventArgs e) =>
            {
                Camera.Instance.MovementType = PlayerMovementType.Right;
            });
            button.OnStopTouching += new EventHandler((object s, EventArgs e) =>
            {
                Camera.Instance.MovementType = PlayerMovementType.Idle;
            });

            button = FindButtonByID("btnControlFire");
            // Touches on fire do nothing during the defeat countdown.
            button.OnTouching += new EventHandler((object s, EventArgs e) =>
            {
                if (!startDefeatMode)
                    player.Turret.Fire();
            });
            // StopFire runs even during defeat, so firing never stays latched.
            button.OnStopTouching += new EventHandler((object s, EventArgs e) =>
            {
                 player.Turret.StopFire();
            });

            // Opening the pause window makes its IsDoUpdate true, and Update then hands each frame
            // to it and returns early.
            FindButtonByID("btnControlPause").OnClick += new EventHandler((object s, EventArgs e) =>
            {
                wnd_pausewind.Open();
            });
            #endregion
        }
        #endregion

        #region COINS
        /// <summary>
        /// Coins are stored four times over. AddCoins(3) from 0 gives collectedCoinsx 12 and
        /// collectedCoinsy 3.
        /// </summary>
        public void AddCoins(int pCoin)
        {
            collectedCoinsx += pCoin * 4;
            collectedCoinsy = collectedCoinsx / 4;
        }
        /// <summary>
        /// Subtracts in the same four-times units and updates the quotient the same way.
        /// </summary>
        public void DecreaseCoins(int pCoin)
        {
            collectedCoinsx -= pCoin * 4;
            collectedCoinsy = collectedCoinsx / 4;
        }
        /// <summary>
        /// Integer division gives whole coins, so 13 stored units read as 3.
        /// </summary>
        public int GetCoin()
        {
            return collectedCoinsx / 4;
        }
        #endregion

        #region GameObject
        /// <summary>
        /// Returns the first free slot. When all 100 are taken it returns 99, so the object in the
        /// last slot is replaced.
        /// </summary>
        public int FindNullGameObjectIndex()
        {
            for (int i = 0; i < gameObject.Length; i++)
                if (gameObject[i] == null)
                    return i;

            return 99;
        }
        /// <summary>
        /// Adds through AddGameObject, so the object goes into the first free slot.
        /// </summary>
        public void InsertGameObject(int pInx, GameObject pObj)
        {
            if (pObj != null)
                AddGameObject(pObj);
        }
        /// <summary>
        /// Null is ignored, so callers can pass a Find... result straight in even when the pool is
        /// empty.
        /// </summary>
        public void AddGameObject(GameObject pObj)
        {
            if (pObj != null)
                gameObject[FindNullGameObjectIndex()] = pObj;
        }

        #region FIND TEMPORARY OBJECT
        /// <summary>
        /// Hands out the first plane of the right number that is idle, not IsNasted, not dead and
        /// still has a body. It activates the plane before returning it, and returns null when none
        /// fit.
        /// </summary>
        public GameObject FindAvailablePlane(int pPlaneNo)
        {
            for (int i = 0; i < _tempPlanes.Count; i++)
            {
                if (_tempPlanes[i] != null && ((Plane)_tempPlanes[i]).planeno == pPlaneNo && !((Plane)_tempPlanes[i]).IsActive && !((Plane)_tempPlanes[i]).IsNasted && !((Plane)_tempPlanes[i]).IsDied && ((Plane)_tempPlanes[i]).body != null)
                {
                    Plane pln = (Plane)_tempPlanes[i];
                    pln.ActivatePlane();
                    return pln;
                }
            }
            return null;
        }
        /// <summary>
        /// Same as the plane search, but the helicopter also needs body.UserData set, the link
        /// OnCollision uses to find the object.
        /// </summary>
        public GameObject FindAvailableHeli()
        {
            for (int i = 0; i < _tempHelis.Count; i++)
            {
                if (_tempHelis[i] != null && !_tempHelis[i].IsActive && !_tempHelis[i].IsNasted && !_tempHelis[i].IsDied && ((HelicTransport)_tempHelis[i]).body != null && ((HelicTransport)_tempHelis[i]).body.UserData != null)
                {

                    HelicTransport hlc = (HelicTransport)_tempHelis[i];
                    hlc.ActivateHeli();
                    return hlc;
                }
            }
            return null;
        }
        /// <summary>
        /// Missile launchers are checked only for being idle, not IsNasted and not dead.
        /// </summary>
        public GameObject FindAvailableMissile()
        {
            for (int i = 0; i < _tempMissiles.Count; i++)
            {
                if (_tempMissiles[i] != null && !_tempMissiles[i].IsActive && !_tempMissiles[i].IsNasted && !_tempMissiles[i].IsDied)
                {
                    MissileLauncher msl = (MissileLauncher)_tempMissiles[i];
                    msl.ActivateMissile();
                    return msl;
                }
            }
            return null;
        }
        /// <summary>
        /// Reuses the first idle text object and rewrites its position and text. The caller's
        /// AddGameObject drops a null result, so a text is simply not shown when all 60 are busy.
        /// </summary>
        public GameObject FinsAvailableTextObject(Vector2 pPosition, string pText)
        {
            for (int i = 0; i < _tempTextGameObject.Count; i++)
            {
                if (!_tempTextGameObject[i].IsActive)
                {
                    ((TextObject)_tempTextGameObject[i]).RecreateText(pPosition, pText);

                    return _tempTextGameObject[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Reuses the first idle soldier of the given number and passes the drop settings to
        /// RegenerateSoldier.
        /// </summary>
        public GameObject FinsAvailableSoldierObject(int pSoldierNo, float pDropSpeed, bool pIsCanThrow, bool pRoped, Vector2 pPos, int pRopeEnd)
        {
            for (int i = 0; i < _tempSoldierGameObject.Count; i++)
            {
                if (!_tempSoldierGameObject[i].IsActive && _tempSoldierGameObject[i].soldierno == pSoldierNo)
                {
                    _tempSoldierGameObject[i].RegenerateSoldier(pDropSpeed, pIsCanThrow, pRoped, pPos, pRopeEnd);
                    return _tempSoldierGameObject[i];
                }
            }
            return null;
        }
        #endregion
        #endregion

        #region GIFTS
        /// <summary>
        /// Grants an item and plays the earned-item animation. -1 is heal and -2 is coin, and these
        /// only set the icon here. 0–7 are bombs, capped at 10. 8–11 are Others[inx - 8], capped at
        /// 10. Anything higher is a turret, capped at 500. For example, inx 3 with amount 2 shows
        /// bomb4 and adds 2 to Bombs[3].
        /// </summary>
        public void GetGift(int inx, int pAmount)
        {
            spriteSunBurst.PlayAnimation(theGame.engineContent.FindAnimationByID("sunburst"));
            isItemEarned = true;

            if (inx == -1)
                itemEarnedTexture = theGame.engineContent.FindTexureByID("ico_heal");
            else if (inx == -2)
                itemEarnedTexture = theGame.engineContent.FindTexureByID("ico_coin");
            else if (inx <= 7)
            {
                // The texture number is one-based, so bomb index 0 uses "bomb1".
                itemEarnedTexture = theGame.engineContent.FindTexureByID("bomb" + (inx + 1).ToString());
                theGame.PlayerData.Bombs[inx] += pAmount;
                theGame.PlayerData.BombUnlockedState[inx] = true;
                if (theGame.PlayerData.Bombs[inx] > 10)
                    theGame.PlayerData.Bombs[inx] = 10; 
            }
            else if (inx <= 11)
            {
                // The extra at index 8 uses texture "extra1" and counter Others[0].
                itemEarnedTexture = theGame.engineContent.FindTexureByID("extra" + (inx-7).ToString());
                theGame.PlayerData.Others[inx - 8] += pAmount;
                theGame.PlayerData.OtherUnlockedState[inx-8] = true;
                if (theGame.PlayerData.Others[inx - 8] > 10)
                    theGame.PlayerData.Others[inx - 8] = 10;
            }
            else
            {
                // The turret branch adds to Turrets[inx] and looks up texture "turret" + (inx -
                // 8), so 12 uses "turret4".
                itemEarnedTexture = theGame.engineContent.FindTexureByID("turret" + (inx-8).ToString());
                theGame.PlayerData.Turrets[inx].Amount += pAmount;
                if (theGame.PlayerData.Turrets[inx].Amount > 500)
                    theGame.PlayerData.Turrets[inx].Amount = 500;
            }

            // Called after any change to player data, including the heal and coin cases.
            theGame.PlayerData.SetData();

            theGame.PlaySound(snd_condition, 1.0f);

           // Both containers restart at (240, 300) before the animation is rebuilt, so a new gift
           // replaces one still on screen.
           sa_ItemEarned.Reset();
            sa_ItemEarned.Elements.Clear();
            
            animIContainer.Pos = new Vector2(240, 300);
            animIContainer.Zoom = 0.1f;
            animIContainer1.Pos = new Vector2(240, 300);
            animIContainer1.Zoom = 0.7f;
            // The icon grows from zoom 0.2 to 0.7 while animIContainer1 slides from x 240 to -100
            // at speed 600.
            sa_ItemEarned.Elements.Add(new AnimElement() { Elemement = animIContainer, Speed = 0.4f, AnimationType = Engine.Sprite.enumAnimType.atZoomOut, StartPos = new Vector2(0.2f, 0), EndPos = new Vector2(0.7f, 0), IsDone = false, IsFirstcontact = false });
            
            sa_ItemEarned.Elements.Add(new AnimElement() { Elemement = animIContainer1, Speed = 600, AnimationType = Engine.Sprite.enumAnimType.atRightToLeft, StartPos = new Vector2(240, 300), EndPos = new Vector2(-100, 300), IsDone = false });
            // The origin is the texture centre, so position and zoom act around the middle of the
            // icon.
            originItemEarned = new Vector2(itemEarnedTexture.Width / 2f, itemEarnedTexture.Height / 2f);

            sa_ItemEarned.OnAnimationComplete -= (object s, EventArgs e) =>
            {
            };

            // When the animation ends, the icon is hidden and the turret panel rebuilds its
            // elements to show the new counts.
            sa_ItemEarned.OnAnimationComplete += (object s, EventArgs e) =>
            {
                isItemEarned = false;


                wnd_turretpanel.PrepareElements(false);
            };
        }
        #endregion

        #region EXTRAS
        /// <summary>
        /// Starts a timed extra, spending one from the matching Others counter: double power uses
        /// 0, shield 1, drill 2 and wolf 3. It does nothing while another extra is running.
        /// </summary>
        public void ActivateExtra(ExtraMode pMode, float pTime)
        {
            if (activeExtraMode != ExtraMode.emNone) return;
            activeExtraMode = pMode;
            wait_ExtrasTime = pTime;

            // The icon animation is rebuilt on each start, and the blink timer is reset to 0.1 s.
            sa_ExtraMode.Reset();
            sa_ExtraMode.Elements.Clear();
            wait_BlinkExtra = 0.1f;
            animEContainer.Pos = new Vector2(240, 300);
            animEContainer.Zoom = 1;
            animEContainer1.Pos = new Vector2(240, 300);
            animEContainer1.Zoom = 0.3f;
            animEContainer2.Pos = new Vector2(440, 300);
            animEContainer2.Zoom = 0.3f;
            // animEContainer's zoom goes 1 to 0.3, animEContainer1's X goes 240 to 440, and
            // animEContainer2's Y goes 300 to 100. The icon therefore shrinks as it moves from
            // screen centre toward (440, 100).
            sa_ExtraMode.Elements.Add(new AnimElement() { Elemement = animEContainer, Speed = 1.2f, AnimationType = Engine.Sprite.enumAnimType.atZoomIn, StartPos = new Vector2(1f, 0), EndPos = new Vector2(0.3f, 0), IsDone = false, IsFirstcontact = false });
            sa_ExtraMode.Elements.Add(new AnimElement() { Elemement = animEContainer1, Speed = 1000, AnimationType = Engine.Sprite.enumAnimType.atLeftToRight, StartPos = new Vector2(240, 0), EndPos = new Vector2(440, 0), IsDone = false });
            sa_ExtraMode.Elements.Add(new AnimElement() { Elemement = animEContainer2, Speed = 1000, AnimationType = Engine.Sprite.enumAnimType.atBottomToTop, StartPos = new Vector2(0, 300), EndPos = new Vector2(440, 100), IsDone = false });

            if (pMode == ExtraMode.emDoublePower)
            {
                theGame.PlayerData.Others[0] -= 1;
                texture_hud_Extra = texture_hud_dblpwr;
            }
            else if (pMode == ExtraMode.emDrill)
            {
                theGame.PlayerData.Others[2] -= 1;
                texture_hud_Extra = texture_hud_drill;
            }
            else if (pMode == ExtraMode.emShield)
            {
                theGame.PlayerData.Others[1] -= 1;
                texture_hud_Extra = texture_hud_shield;
                // Shield also plays a shield animation on the player.
                player.PlayExtraAnimation(theGame.engineContent.FindAnimationByID("shield"));
            }
            else if (pMode == ExtraMode.emWolf)
            {
                theGame.PlayerData.Others[3] -= 1;
                texture_hud_Extra = texture_hud_wolf;
                // Wolf spawns an ItemWolf at (-50, 565), just left of the visible screen, through
                // the object slots.
                AddGameObject(new ItemWolf(theGame, world, this, new Vector2(-50, 565)));
            }
            // Centre origin, so the icon shrinks around its middle.
            originExtra = new Vector2(texture_hud_Extra.Width / 2f, texture_hud_Extra.Height / 2f);
        }
        #endregion

        #region CLOSE - NEXT LEVEL - DEFEAT - VICTORY

        /// <summary>
        /// Leaves the level for the menus. It removes and disposes this scene, drops the engine
        /// content, loads the leads, shows a loading window, loads menu content on a worker thread,
        /// and then builds the window stack back on the UI thread.
        /// </summary>
        public void Close()
        {
            this.IsVisible = false;
            this.IsEnabled = false;
            theGame.Windows.Remove(this);
            this.Dispose();
            // Content is disposed before the next content loads, so nothing from this scene may be
            // drawn after this point.
            theGame.engineContent.DisposeAll();
            theGame.engineContent.LoadLeads(theGame,true, "");
            LoadingWindow loadwindow = new LoadingWindow(theGame, theServiceProvide, theGame.engineContent.FindTexureByID("menubackgr"), theGame.engineContent.FindAnimationByID("wait_red"));
            loadwindow.ID = "waiter";
            loadwindow.isShowMessages = true;
            loadwindow.MessageString = theGame.gameSetting.Language.MSG_LOADING;
            theGame.Windows.Add(loadwindow);
            // The heavy loading runs off the UI thread. Windows are only added from inside
            // RunOnUiThread.
            new System.Threading.Thread(delegate ()
            {
                theGame.engineContent.LoadContents(theGame,true);
                theGame.texture_hudcoin = theGame.engineContent.FindTexureByID("hud_coin");
                theGame.texture_hudlevel = theGame.engineContent.FindTexureByID("hud_level");
                loadwindow.IsVisible = false;
                loadwindow.IsEnabled = false;

                Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() =>
                {
                    // Maps the stage letter to StageScene's index. A and unknown letters give 0.
                    int act = 0;
                    if (stageNo == "B") { act = 1; }
                    else if (stageNo == "C") { act = 2; }
                    else if (stageNo == "D") { act = 3; }
                    else if (stageNo == "E") { act = 4;  }

                    // The tutorial path applies only after winning stage A level 1 before
                    // IsTeached is set. It places the turret shop, active, on top of the
                    // deactivated main, stage and level map windows.
                    if (stageNo == "A" && levelNo == 1 && IsVictorty && !theGame.PlayerData.IsTeached)
                    {
                        MainScene m = new MainScene(theGame, theServiceProvide) { ID = "main" };
                        StageScene stg = new StageScene(theGame, theServiceProvide) { ID = "stages", Data = m, activeStage = act };
                        LevelMapSecene wld = new LevelMapSecene(theGame, theServiceProvide, stageNo) { ID = "lvl", Data = stg };
                        TurretShopSene shopturret = new TurretShopSene(theGame, theServiceProvide, true) { ID = "shopturret", Data = wld };
                        theGame.Windows.Add(m);
                        m.DeactivateWindow(false);
                        theGame.Windows.Add(stg);
                        stg.DeactivateWindow(false);
                        theGame.Windows.Add(wld);
                        wld.DeactivateWindow(false);
                        theGame.Windows.Add(shopturret); // aktive olarak ekle.
                    }
                    else
                    {

                        // Otherwise the level map is the active top window, with each window's
                        // Data pointing at the one below it.
                        MainScene m = new MainScene(theGame, theServiceProvide) { ID = "main" };
                        StageScene stg = new StageScene(theGame, theServiceProvide) { ID = "stages", Data = m, activeStage = act };
                        LevelMapSecene wld = new LevelMapSecene(theGame, theServiceProvide, stageNo) { ID = "lvl", Data = stg };
                        theGame.Windows.Add(m);
                        m.DeactivateWindow(false);
                        theGame.Windows.Add(stg);
                        stg.DeactivateWindow(false);
                        theGame.Windows.Add(wld);
                    }
                    // The loading window is removed only after the new windows are in the list, so
                    // some window is always present.
                    theGame.Windows.Remove(loadwindow);
                    loadwindow.Dispose();
                    loadwindow = null;
                });

            }).Start();
        }
        /// <summary>
        /// Same teardown and reload as Close, but the stack always ends with the shop scene active
        /// on top of the level map.
        /// </summary>
        public void CloseAndShop()
        {
            this.IsVisible = false;
            this.IsEnabled = false;
            theGame.Windows.Remove(this);
            this.Dispose();
            theGame.engineContent.DisposeAll();
            theGame.engineContent.LoadLeads(theGame, true, "");
            LoadingWindow loadwindow = new LoadingWindow(theGame, theServiceProvide, theGame.engineContent.FindTexureByID("menubackgr"), theGame.engineContent.FindAnimationByID("wait_red"));
            loadwindow.ID = "waiter";
            loadwindow.isShowMessages = true;
            loadwindow.MessageString = theGame.gameSetting.Language.MSG_LOADING;
            theGame.Windows.Add(loadwindow);
            new System.Threading.Thread(delegate ()
            {
                theGame.engineContent.LoadContents(theGame,true);
                theGame.texture_hudcoin = theGame.engineContent.FindTexureByID("hud_coin");
                theGame.texture_hudlevel = theGame.engineContent.FindTexureByID("hud_level");
                loadwindow.IsVisible = false;
                loadwindow.IsEnabled = false;

                Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() =>
                {
                    int act = 0;
                    if (stageNo == "B") { act = 1; }
                    else if (stageNo == "C") { act = 2; }
                    else if (stageNo == "D") { act = 3; }
                    else if (stageNo == "E") { act = 4; }

                    MainScene m = new MainScene(theGame, theServiceProvide) { ID = "main" };
                    StageScene stg = new StageScene(theGame, theServiceProvide) { ID = "stages", Data = m, activeStage = act };
                    LevelMapSecene wld = new LevelMapSecene(theGame, theServiceProvide, stageNo) { ID = "lvl", Data = stg };
                    ShopMainScene shop = new ShopMainScene(theGame, theServiceProvide) { ID = "shop", Data = wld };
                    theGame.Windows.Add(m);
                    m.DeactivateWindow(false);
                    theGame.Windows.Add(stg);
                    stg.DeactivateWindow(false);
                    theGame.Windows.Add(wld);
                    wld.DeactivateWindow(false);
                    theGame.Windows.Add(shop); // aktive olarak ekle.
                    theGame.Windows.Remove(loadwindow);
                    loadwindow.Dispose();
                    loadwindow = null;
                });

            }).Start();
        }

        /// <summary>
        /// Advances to the next level. Stage A level 1 before IsTeached goes through Close instead,
        /// so the tutorial path runs.
        /// </summary>
        public void NextLevel()
        {
            if (stageNo == "A" && levelNo == 1 && !theGame.PlayerData.IsTeached)
                Close();
            else
            {
                // An ad refresh is requested only for players without a purchase. HideAd is called
                // once the new scene is added.
                if (!theGame.PlayerData.IsHasPurchase)
                    ((Exterminator.Activity)theGame.activity).RefreshAd();

                string stagename = stageNo;
                int leveln = levelNo + 1;
                // Level 21 wraps to level 1 of the next stage: B-21 becomes C-01. Stage E stays E
                // and goes back to level 1.
                if (leveln == 22)
                {
                    leveln = 1;
                    if (stagename == "A")
                        stagename = "B";
                    else if (stagename == "B")
                        stagename = "C";
                    else if (stagename == "C")
                        stagename = "D";
                    else if (stagename == "D")
                        stagename = "E";
                }

                // This scene is hidden before content is disposed, so it is not drawn with freed
                // textures.
                IsVisible = false;
                IsEnabled = false;
                theGame.engineContent.DisposeAll();
                theGame.engineContent.LoadLeads(theGame,false, stagename);
                // The loading window shows the next stage's art, which LoadLeads has just made
                // available.
                LoadingWindow loadwindow = new LoadingWindow(theGame, theServiceProvide, theGame.engineContent.FindTexureByID("stages_" + stagename), theGame.engineContent.FindAnimationByID("wait_red"));
                loadwindow.ID = "waiter";
                loadwindow.isShowMessages = true; loadwindow.MessageString = theGame.gameSetting.Language.MSG_LOADING;
                theGame.Windows.Add(loadwindow);

                // The scene is removed and disposed before the worker starts. The new scene gets
                // this one as Data, but only after Dispose has run.
                theGame.Windows.Remove(this);
                this.Dispose();
                new System.Threading.Thread(delegate ()
                {
                    // Loads the next stage's content on the worker thread. The HUD textures shared
                    // through theGame are refreshed before the new scene is created.
                    theGame.engineContent.LoadContents(theGame,false);

                    theGame.texture_hudcoin = theGame.engineContent.FindTexureByID("hud_coin");
                    theGame.texture_hudlevel = theGame.engineContent.FindTexureByID("hud_level");
                    Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() =>
                    {
                        theGame.Windows.Add(new WorldScene(theGame, theServiceProvide, stagename, leveln) { ID = "worldlevel", Data = this });
                        ((Exterminator.Activity)theGame.activity).HideAd();
                    });
                    GC.Collect();
                    // Queued after the scene, so the loader goes only once the scene is in the list.
                    Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(() =>
                    {
                        loadwindow.IsVisible = false;
                        loadwindow.IsEnabled = false;
                        theGame.Windows.Remove(loadwindow);
                        loadwindow.Dispose();
                        loadwindow = null;
                    });
                    GC.Collect();
                }).Start();
            }

        }
        /// <summary>
        /// Shows the level-end window in defeat mode. Its IsDoUpdate makes Update return right
        /// after the window's update.
        /// </summary>
        public void ExecuteDefeat()
        {
            wnd_levelend.IsVisible = true;
            wnd_levelend.IsDoUpdate = true;
            wnd_levelend.Open(false);
        }
        /// <summary>
        /// Shows the level-end window as a victory. With IsDoUpdate set, Update returns before the
        /// victory check, so this runs once.
        /// </summary>
        public void ExecuteVictory()
        {
            wnd_levelend.IsVisible = true;
            wnd_levelend.IsDoUpdate = true;
            wnd_levelend.Open(true);

        }
        #endregion

        #region COLLISION SPRITE-SPRITE
        /// <summary>
        /// Routes a contact by collision category, checked in this order: Cat31 (player bullets),
        /// Cat12 (enemy objects), Cat1 (floor), then Cat30 (rockets). A contact touching an earlier
        /// category never reaches a later branch. In Farseer, returning false from this handler
        /// cancels the contact.
        /// </summary>
        public bool OnCollision(Fixture fix1, Fixture fix2, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // Contacts without both fixtures and bodies are cancelled before any cast.
            if (fix1 == null || fix2 == null) { return false; }
            if (fix1.Body == null || fix2.Body == null) { return false; }

            #region Player Bullet Collision

            // The player-bullet branch wins even against the floor, so a bullet landing on Cat1
            // never counts as a ground landing.
            if (fix1.CollisionCategories == Category.Cat31 || fix2.CollisionCategories == Category.Cat31)
            {
                Fixture bullet;
                Fixture another;

                if (fix1.CollisionCategories == Category.Cat31) { bullet = fix1; another = fix2; }
                else { bullet = fix2; another = fix1; }

                // Only bodies tagged with a GameObject are handled. Anything else falls through to
                // return true.
                if (another.Body.UserData != null && another.Body.UserData is GameObject)
                {
                    // BulletHit runs first, and its result becomes the handler's return value,
                    // even when the target takes no damage.
                    bool returnstate = ((Bullet)bullet.Body.UserData).BulletHit();
                    bool IsGoSkip = false;
                    // A kinematic soldier without a rope takes a parachute hit instead of damage.
                    // With a rope it takes normal damage.
                    if (another.Body.UserData is Soldier && another.Body.BodyType == FarseerPhysics.Dynamics.BodyType.Kinematic)
                    {
                        if (((Soldier)another.Body.UserData).IsHasRope)
                            IsGoSkip = false;
                        else
                        {
                            IsGoSkip = true;
                            ((Soldier)another.Body.UserData).HitParachute();
                        }
                    }
                    // A kinematic gift's parachute is hit, and the gift itself is never damaged by
                    // this branch.
                    if (another.Body.UserData is ItemGift && another.Body.BodyType == FarseerPhysics.Dynamics.BodyType.Kinematic)
                    {
                            IsGoSkip = true;
                            ((ItemGift)another.Body.UserData).HitParachute();
                    }
                    if (!IsGoSkip)
                    {
                        // Double power doubles the bullet's damage: Damage 5 becomes 10 while
                        // emDoublePower is active.
                        float damage = ((Bullet)bullet.Body.UserData).Damage * (activeExtraMode == ExtraMode.emDoublePower ? 2f : 1);
                        ((GameObject)another.Body.UserData).Hit(damage);
                        // Shooting down an enemy bullet pays 1 coin, shows a floating "1" where it
                        // was hit, and plays the second bomb sound.
                        if (another.Body.UserData is EnemyBullet)
                        {
                            AddCoins(1);
                            AddGameObject(FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(another.Body.Position), "1"));
                            theGame.PlaySound(snd_bomb2, 1.0f);
                        }
                    }
                    return returnstate;
                }
            }
            #endregion

            #region OBJECT-OBJECT COLLISION AND OBJECT-OBJECTONGROUND COLLISION

            else if (fix1.CollisionCategories == Category.Cat12 || fix2.CollisionCategories == Category.Cat12)
            {
                Fixture bullet;
                Fixture another;

                // The Cat12 fixture acts as the "bullet" here: an EnemyBullet, or a soldier that
                // may be explosive.
                if (fix1.CollisionCategories == Category.Cat12) { bullet = fix1; another = fix2; }
                else { bullet = fix2; another = fix1; }

                #region BULLET
                // On the ground, an enemy bullet or explosive soldier is marked as landed. Other
                // Cat12 objects are ignored.
                if (another.CollisionCategories == Category.Cat1)
                {
                    if (bullet.Body.UserData is EnemyBullet) { ((EnemyBullet)bullet.Body.UserData).SetObjectOnGround(); }
                    else if (bullet.Body.UserData is Soldier && ((Soldier)bullet.Body.UserData).IsExplosive) { ((Soldier)bullet.Body.UserData).SetObjectOnGround(); }
                }
                #region OTHER OBJECTS ON GROUND COLLISION
                else if (another.Body.UserData != null)
                {
                    // An enemy bullet damages the jeep or Tanya item it hits. An explosive soldier
                    // striking either one calls player.Hit with six times its Damage.
                    if (another.Body.UserData is ItemJeep)
                    {
                        if (bullet.Body.UserData is EnemyBullet)
                        {
                            ((EnemyBullet)bullet.Body.UserData).BulletHit();
                            ((ItemJeep)another.Body.UserData).Hit(((EnemyBullet)bullet.Body.UserData).Damage);
                        }
                        else if (bullet.Body.UserData is Soldier && ((Soldier)bullet.Body.UserData).IsExplosive) { ((Soldier)bullet.Body.UserData).SetObjectOnGround(); player.Hit(((Soldier)bullet.Body.UserData).Damage * 6); }
                    }
                    else if (another.Body.UserData is ItemTanya)
                    {
                        if (bullet.Body.UserData is EnemyBullet)
                        {
                            ((EnemyBullet)bullet.Body.UserData).BulletHit();
                            ((ItemTanya)another.Body.UserData).Hit(((EnemyBullet)bullet.Body.UserData).Damage);
                        }
                        else if (bullet.Body.UserData is Soldier && ((Soldier)bullet.Body.UserData).IsExplosive) { ((Soldier)bullet.Body.UserData).SetObjectOnGround(); player.Hit(((Soldier)bullet.Body.UserData).Damage * 6); }
                    }
                    else if (another.Body.UserData is Player)
                    {
                        // Enemy bullets deal their own Damage to the player. An explosive soldier
                        // is marked as landed and deals six times its Damage.
                        if (bullet.Body.UserData is EnemyBullet)
                        {
                            ((EnemyBullet)bullet.Body.UserData).BulletHit();
                            player.Hit(((EnemyBullet)bullet.Body.UserData).Damage);
                        }
                        else if (bullet.Body.UserData is Soldier && ((Soldier)bullet.Body.UserData).IsExplosive) { ((Soldier)bullet.Body.UserData).SetObjectOnGround(); player.Hit(((Soldier)bullet.Body.UserData).Damage * 6); }
                    }
                }
                #endregion

                #endregion
            }
            #endregion

            #region OBJECT FLOOR COLLISION

            else if (fix1.CollisionCategories == Category.Cat1 || fix2.CollisionCategories == Category.Cat1)
            {
                Fixture fix;
                if (fix1.CollisionCategories == Category.Cat1) { fix = fix2; }
                else { fix = fix1; }

                // Landing is reported once per object: objects already IsOnGround are skipped.
                if (fix.Body.UserData != null && fix.Body.UserData is GameObject && !(((GameObject)fix.Body.UserData).IsOnGround))
                    ((GameObject)fix.Body.UserData).SetObjectOnGround();
            }
            #endregion

            #region ROCKET COLLISION

            else if (fix1.CollisionCategories == Category.Cat30 || fix2.CollisionCategories == Category.Cat30)
            {
                Fixture bullet;
                Fixture another;

                if (fix1.CollisionCategories == Category.Cat30) { bullet = fix1; another = fix2; }
                else { bullet = fix2; another = fix1; }
                if (another.Body.UserData is GameObject)
                {
                    // Rockets react only to planes and helicopters, passing the target to
                    // HitBullet.
                    if (another.Body.UserData is Plane || another.Body.UserData is HelicTransport) { ((ItemRocket)bullet.Body.UserData).HitBullet((GameObject)another.Body.UserData); }

                }
            }
            #endregion

            // Every contact not cancelled above goes ahead, including player bullets whose target
            // body has no GameObject.
            return true;
        }
        #endregion

        /// <summary>
        /// Runs every 5 seconds from Update and may insert a gift wave right after the active wave.
        /// Stage A levels 1 to 3 never get gifts. Below 30% life, a heal gift "GH" takes
        /// precedence. Otherwise a rare random roll may insert "GH", "GC" or "GI" with an item
        /// index.
        /// </summary>
        private void CheckGiftState()
        {
            bool isgoCheck = true;
            if (stageNo == "A" && levelNo <= 3)
                isgoCheck = false;

            int random1 = 0;

            if (isgoCheck)
            {

                // Life is compared as a percentage: ActualLife 25 of TotalLife 100 gives 25, which
                // is below 30.
                if ((player.ActualLife*100f / player.TotalLife) < 30)
                {
                    bool isOk = false;
                    if (givedHealGift != 3)
                    {
                       // After the first heal gift, each check has a 1-in-1349 chance, since
                       // Next(1, 1350) returns 1 to 1349.
                       if (random.Next(1, 1350) == 11)
                              isOk = true;
                    }
                    else
                    {
                        // For the first heal gift, stage A always qualifies. Other stages need
                        // Next(1, 5) to return 3, a 1-in-4 chance per check.
                        if (stageNo == "A")
                            isOk = true;
                        else if (random.Next(1, 5) == 3)
                        {
                            isOk = true;
                            givedHealGift -= 1;
                        }
                    }
                    if (isOk)
                    {
                        // Any heal gift moves the counter off 3, so later low-life checks use the
                        // 1-in-1349 roll.
                        givedHealGift -= 1;
                        Wave w = new Wave();
                        w.ObjectType = "GH";
                        w.ObjectNo = 0;
                        w.AttackTime = 1;
                        w.DropPerSecond = 1;
                        w.DropSpeed = 19; w.IsCanThrow = false;
                        // The gift wave is inserted right after the active wave, so it comes next.
                        // The return skips the random gift roll for this check.
                        wavemanager.Waves.Insert(wavemanager.ActiveWaveIndex + 1, w);
                        return;
                    }
                }
                if (givedGifts == 3) { random1 = random.Next(1, 10); }
                else if (givedGifts == 2) random1 = random.Next(1, 30);
                else random1 = random.Next(1, 200);

                    if (random1 == 4)
                        isgoCheck = true;

            }
            if (isgoCheck)
            {
                
                // No random gift once givedGifts reaches 0. ResetGame sets it to 0, so after a
                // restart every check stops here.
                if (givedGifts == 0) { return; }
                // Two rolls must pass: 51–80 out of 1–999 (30 values), then 2–5 out of 1–9 (4
                // values). That is about a 1.3% chance per check.
                random1 = random.Next(1, 1000);
                if (random1 <= 80 && random1 >= 51)
                {
                    random1 = random.Next(1, 10);
                    if (random1 <= 5 && random1 >= 2)
                    {
                        givedGifts -= 1;
                        int how = 0;
                        string what = "";
                        random1 = random.Next(1, 10);
                        // The kind roll is 1–9: 1–4 gives heal, 5–7 gives coin, and 8–9 gives an
                        // item.
                        if (random1 >= 1 && random1 <= 4) { what = "H"; }
                        else if (random1 >= 5 && random1 <= 7) { what = "C"; }
                        else
                        {
                            // An item number of 1–8 is a bomb and becomes index 0–7 if unlocked.
                            // 9–11 checks OtherUnlockedState[how - 9] and becomes 8–10. A locked
                            // choice turns into a coin. These indexes fall in the bomb and extra
                            // ranges of GetGift.
                            what = "I"; how = random.Next(1, 12);
                            if (how <= 8)
                            {
                                if (theGame.PlayerData.BombUnlockedState[how - 1])
                                    how -= 1;
                                else
                                {
                                    how = 0;
                                    what = "C";
                                }
                            }
                            else if (theGame.PlayerData.OtherUnlockedState[how - 8 - 1])
                                how -= 1;
                            else
                            {
                                how = 0;
                                what = "C";
                            }
                        }
                        // Gift waves use drop speed 19, one drop per second and attack time 1, and
                        // cannot throw.
                        Wave w = new Wave();
                        w.ObjectType = "G" + what;
                        w.ObjectNo = how;
                        w.AttackTime = 1;
                        w.DropPerSecond = 1;
                        w.DropSpeed = 19; w.IsCanThrow = false;
                        wavemanager.Waves.Insert(wavemanager.ActiveWaveIndex + 1, w);
                    }
                }
            }
        }
        #region CONTROLS

        /// <summary>
        /// Drops the selected bomb where the player touches the bomb strip. Update calls it only
        /// while isShowBombArea is set, and it waits for the previous touch animation to finish.
        /// </summary>
        private void TouchControl()
        {
            if (istouched)
                return;
            TouchCollection touches = TouchPanel.GetState();
            if (touches.Count > 0)
            {
                foreach (var userAction in touches)
                {
                    var pos = userAction.Position;
                    // Screen coordinates are divided by the camera zoom factors into the 480×800
                    // layout. X uses Zoomx and Y uses Zoom.
                    int posx = Convert.ToInt32(pos.X / Camera.Instance.Zoomx);
                    int posy = Convert.ToInt32(pos.Y / Camera.Instance.Zoom);
                    // Only touches between y 500 and 610 count, inside the drawn bomb area at y
                    // 500–620.
                    if (posy <= 610 && posy >= 500)
                    {
                        spriteTouch.IsAnimationComplete = false;
                        spriteTouch.FrameIndex = 0;
                        istouched = true;
                        pos_touch = new Vector2(posx, posy);

                        wait_BombAreaBlinkTime = 0.7f;
                        // One bomb is spent before dropping, and the turret panel refreshes if it
                        // is active.
                        theGame.PlayerData.Bombs[selectedItemInx - 1] -= 1;
                        if (wnd_turretpanel.IsDoUpdate)
                            wnd_turretpanel.PrepareElements(false);

                        // Bomb 7 drops three bombs 30 pixels apart, starting at heights -40, -70
                        // and -120 above the screen, so they land one after another. Other bombs
                        // drop one at -40.
                        if (selectedItemInx == 7)
                        {
                            AddGameObject(new ItemBomb(theGame, world, this, selectedItemInx, new Vector2(pos_touch.X - 30, -40)));
                            AddGameObject(new ItemBomb(theGame, world, this, selectedItemInx, new Vector2(pos_touch.X, -70)));
                            AddGameObject(new ItemBomb(theGame, world, this, selectedItemInx, new Vector2(pos_touch.X + 30, -120)));
                        }
                        else
                            AddGameObject(new ItemBomb(theGame, world, this, selectedItemInx, new Vector2(pos_touch.X, -40)));

                        
                        // When the last bomb of this type is spent, the selection and the bomb
                        // strip are cleared.
                        if (theGame.PlayerData.Bombs[selectedItemInx-1] == 0)
                        {
                            selectedItemInx = -1;
                            isShowBombArea = false;
                        }
                        // One drop per touch animation, however many fingers are down.
                        break;
                    }
                }
            }
        }


        #endregion

        #region METHODS
        /// <summary>
        /// Runs one frame. The pause window and the level-end window each take over and return
        /// early, so waves, physics and objects stop behind them. Otherwise it advances timers,
        /// waves, the player, physics, weather, the turret panel and every object slot, then checks
        /// for victory or gifts before calling base.Update.
        /// </summary>
        public override void Update(GameTime gameTime, Microsoft.Xna.Framework.Input.KeyboardState keyboardState, Microsoft.Xna.Framework.Input.GamePadState gamePadState, TouchCollection touchState, DisplayOrientation orientation)
        {

            // Skips frames until the UI thread has created the player.
            if (player == null)
                return;
            TimeSpan delta = gameTime.ElapsedGameTime;
            float deltatime = (float)delta.TotalSeconds;
            // The caption keeps animating even while paused, because this runs before the pause
            // check.
            if (!sa_levelname.IsAnimationComplete)
            {
                sa_levelname.Update(gameTime);
            }
            if (wnd_pausewind.IsDoUpdate)
            {
                wnd_pausewind.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
                return;
            }

            // The extra icon animates only while an extra is active.
            if (activeExtraMode != ExtraMode.emNone && !sa_ExtraMode.IsAnimationComplete)
            {
                sa_ExtraMode.Update(gameTime);
            }
            if(isItemEarned && !sa_ItemEarned.IsAnimationComplete)
            {
                sa_ItemEarned.Update(gameTime);
            }

            #region BOMB_AREA
            if (isShowBombArea)
            {
                // The alpha is taken before the decrement, so it runs 0.7 down toward 0 and jumps
                // back to 0.7.
                color_BombAreaAlpha = wait_BombAreaBlinkTime;
                wait_BombAreaBlinkTime = Math.Max(0, wait_BombAreaBlinkTime - deltatime);
                if (wait_BombAreaBlinkTime <= 0) { wait_BombAreaBlinkTime = 0.7f; }

                TouchControl();
            }
            #endregion

            // Bomb dropping and the bomb strip's blink still run under the level-end window,
            // because they come before this return.
            if (wnd_levelend.IsDoUpdate)
            {
                wnd_levelend.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
                return;
            }
            // While frozen, the wave manager does not advance at all. It resumes the frame after
            // the timer reaches 0.
            if (wait_frozenwaves > 0)
            {
                wait_frozenwaves = Math.Max(0, wait_frozenwaves - deltatime);
                if (wait_frozenwaves <= 0)
                    wait_frozenwaves = 0;
            }
            else
                wavemanager.Update(gameTime);


            // After 4 seconds of defeat mode the timer resets, the flag clears and the level-end
            // window opens as a defeat.
            if (startDefeatMode && wait_defeatTime > 0)
            {
                wait_defeatTime = Math.Max(0, wait_defeatTime - deltatime);
                if (wait_defeatTime <= 0)
                {
                    wait_defeatTime = 4f;
                    startDefeatMode = false;
                    ExecuteDefeat();
                }
            }

            #region EXTRAS
            // When the time runs out, the extra ends and the icon goes back to white. In the last
            // 5 seconds it flips between Tomato and White every 0.1 s.
            if (wait_ExtrasTime > 0)
            {
                wait_ExtrasTime = Math.Max(0, wait_ExtrasTime - deltatime);
                if (wait_ExtrasTime <= 0)
                {
                    wait_ExtrasTime = 0;
                    activeExtraMode = ExtraMode.emNone;
                    hud_extracolor = Color.White;
                }
                else if (wait_ExtrasTime <= 5)
                {
                    wait_BlinkExtra = Math.Max(0, wait_BlinkExtra - deltatime);
                    if (wait_BlinkExtra <= 0)
                    {
                        wait_BlinkExtra = 0.1f;
                        if (hud_extracolor != Color.Tomato)
                        {
                            hud_extracolor = Color.Tomato;
                        }
                        else
                        {
                            hud_extracolor = Color.White;
                        }
                    }
                }
            }
            #endregion
            if (player != null)
            {
                if (player != null) { player.Update(gameTime); }
            }

            // Physics steps are capped at 1/30 s, so a 0.1 s hitch advances the world only 0.033 s
            // and bodies do not jump through the floor edges.
            world.Step((float)Math.Min(gameTime.ElapsedGameTime.TotalSeconds, (1f / 30f)));

            if (isweather)
            {
                // The last emitter is the active rain emitter, second in the list after the
                // inactive one CreateWeather adds first; other weather types have only that one.
                Emitter ee = particleComponent.particleEmitterList[particleComponent.particleEmitterList.Count - 1];
                // Rain spawns at a random x across the 480-pixel width along the top edge.
                ee.Position = new Vector2((float)random.NextDouble() * 480f, 0);
                if (ee.EmittedNewParticle)
                {
                    // Each new drop is turned to its direction plus 180 degrees: a 170° drop is
                    // drawn at 350°, converted to radians.
                    float angle = MathHelper.ToRadians((float)(ee.LastEmittedParticle.Direction + 180f));
                    ee.LastEmittedParticle.Rotation = angle;
                }
                particleComponent.Update(gameTime);
            }

            // The turret panel updates alongside play, so the game does not stop while it is open.
            if (wnd_turretpanel.IsDoUpdate) { wnd_turretpanel.Update(gameTime, keyboardState, gamePadState, touchState, orientation); }

            #region OBJECTS
            // Set when any active Soldier, Plane, EnemyBullet or HelicTransport is found. Victory
            // waits until none remain.
            bool isObjectToPlayer = false;
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null)
                {
                    // Nasted objects are deactivated before their slot is freed. Pooled ones stay
                    // in their pool lists for reuse.
                    if (gameObject[i].IsNasted)
                    {
                        gameObject[i].Deactivate();

                        gameObject[i] = null;
                    }
                    else
                        if (gameObject[i].IsActive)
                    {
                        if(!isObjectToPlayer)
                        {
                            if(gameObject[i] is Soldier || gameObject[i] is Plane || gameObject[i] is EnemyBullet || gameObject[i] is HelicTransport)
                            {
                                isObjectToPlayer = true;
                            }
                        }
                        gameObject[i].Update(gameTime);
                    }

                }
            }

            // Victory needs the wave manager to be complete and no hostile object active. After
            // that, the level-end window's early return keeps this from firing again.
            if(wavemanager.IsComplete && !isObjectToPlayer)
            {
                ExecuteVictory();
            }
            else if (wait_giftConditionTime > 0)
            {
                // The gift timer pauses once victory is reached. CheckGiftState runs when the
                // timer hits 0, and the timer restarts at 5.
                wait_giftConditionTime = Math.Max(0, wait_giftConditionTime - deltatime);
                if (wait_giftConditionTime <= 0)
                {
                    wait_giftConditionTime = 5;
                    CheckGiftState();
                }
            }
            #endregion
            base.Update(gameTime, keyboardState, gamePadState, touchState, orientation);
        }
        #endregion

        #region SCREEN DRAWING

        /// <summary>
        /// Draws the HUD parts that change each frame over the baked ones: the life bar, filled
        /// magazine rounds, ammo count, coin count, the extra-mode icon and the earned-item
        /// animation.
        /// </summary>
        private void DrawHud(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // A life bar 60 pixels wide or less switches to the red texture. Above that, the
            // green-tinted texture is used.
            if (lifeb <= 60)
            {
                spriteBatch.Draw(texture_lifebarinnerred, new Rectangle(17, 8, lifeb, 9), Color.White);
            }
            else
            {
                spriteBatch.Draw(texture_lifebarinner, new Rectangle(17, 8, lifeb, 9), Color.GreenYellow);
            }

            if (player.Turret != null)
            {
                // Filled rounds are FireCount minus shots fired, capped at the remaining Amount
                // unless ammo is unlimited (-1). FireCount 10 with 3 fired and Amount 4 draws 4.
                int fcnt = player.Turret.turret.FireCount - player.Turret._firecnt;
                int amt = player.Turret.turret.Amount;
                if (amt != -1 && amt < fcnt)
                    fcnt = amt;
                for (int i = 0; i < fcnt; i++)
                {
                    spriteBatch.Draw(texture_magazine_bullet, new Vector2(5 * i + 255, pos_magaziney + 20), null, Color.White, 0, Vector2.Zero, 0.4f, SpriteEffects.None, 0f);
                }
                if (player.Turret.turret.Amount != -1)
                {
                    DrawingTools.DrawString(spriteBatch, theGame.font, player.Turret.turret.Amount.ToString(), new Rectangle(207, 647, 53, 26), Alignment.Center, Color.DarkGoldenrod, 0.62f);
                    DrawingTools.DrawString(spriteBatch, theGame.font, player.Turret.turret.Amount.ToString(), new Rectangle(206, 646, 53, 26), Alignment.Center, Color.WhiteSmoke, 0.62f);
                }
            }

            // The coin count is drawn twice, black then white one pixel up-left, for a shadow.
            // 12345 coins read as "12,345".
            spriteBatch.DrawString(theGame.font, String.Format("{0:#,##0}", (float)GetCoin()), new Vector2(22, 24), Color.Black, 0, Vector2.Zero, 0.51f, SpriteEffects.None, 0);
            spriteBatch.DrawString(theGame.font, String.Format("{0:#,##0}", (float)GetCoin()), new Vector2(21, 23), Color.White, 0, Vector2.Zero, 0.51f, SpriteEffects.None, 0);

            if (activeExtraMode != ExtraMode.emNone)
            {
                // The icon position combines animEContainer1's X with animEContainer2's Y and is
                // scaled by animEContainer's Zoom, which is the route set up in ActivateExtra.
                spriteBatch.Draw(texture_hud_Extra, new Vector2(animEContainer1.Pos.X, animEContainer2.Pos.Y), null, hud_extracolor * 0.8f, 0f, originExtra, animEContainer.Zoom, SpriteEffects.None, 0f);
            }

            if (isItemEarned)
            {
                // The sunburst and the item share animIContainer1's position. The sunburst is
                // scaled to five times the item's zoom so it spreads behind it.
                spriteSunBurst.Draw(gameTime, spriteBatch, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), SpriteEffects.None, animIContainer.Zoom * 5, 0, originSunBurst, Color.White);
                spriteBatch.Draw(itemEarnedTexture, new Vector2(animIContainer1.Pos.X, animIContainer1.Pos.Y), null, Color.White * 0.8f, 0, originItemEarned, animIContainer.Zoom, SpriteEffects.None, 0f);
            }

        }

        #region DRAW MAIN SCREEN
        /// <summary>
        /// Draws the play area in layers: player, enemy bullets, other objects, the cloud overlay,
        /// floating texts, and the HUD on top. Texts stay readable above the clouds.
        /// </summary>
        private void DrawLevelScene(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (player != null)
                player.Draw(gameTime, spriteBatch);
            #region BULLETS
            // Enemy bullets are drawn before other objects, so enemies and items cover them.
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null && gameObject[i] is EnemyBullet && !gameObject[i].IsNasted && gameObject[i].IsActive)
                    gameObject[i].Draw(gameTime, spriteBatch);
            }
            #endregion

            #region OTHER GAMEOBJECTS
            // Texts are excluded here and drawn after the clouds.
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null && !(gameObject[i] is EnemyBullet) && !(gameObject[i] is TextObject) && !gameObject[i].IsNasted && gameObject[i].IsActive)
                    gameObject[i].Draw(gameTime, spriteBatch);
            }

            #endregion

            #region WEATHER
            // Clouds at 94% opacity cover the objects but not the texts or the HUD.
            if (texture_clouds != null)
            {
                spriteBatch.Draw(texture_clouds, Vector2.Zero, Color.White * 0.94f);
            }
            #endregion

            #region TEXTS
            // Only active, non-nasted text objects are drawn, in slot order.
            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null && gameObject[i] is TextObject && !gameObject[i].IsNasted && gameObject[i].IsActive)
                    gameObject[i].Draw(gameTime, spriteBatch);
            }
            #endregion

            DrawHud(gameTime, spriteBatch);
        }
        #endregion
        /// <summary>
        /// Draws one frame in a single sprite batch under theGame.globalTransformation. Later draws
        /// cover earlier ones: background, scene, bomb strip, base buttons, turret panel, level
        /// caption, weather, level-end window, touch effect, then the pause window on top.
        /// </summary>
        public override void DrawScreen(GameTime gameTime, SpriteBatch spriteBatch)
        {

            // Draws nothing until both the player and the baked background exist.
            if (player == null || render_backgr == null)
                return;
            
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, theGame.globalTransformation);

            spriteBatch.Draw(render_backgr, Vector2.Zero, Color.White);

            DrawLevelScene(gameTime, spriteBatch);

            #region BOMB_AREA
            if (isShowBombArea)
            {
                // The yellow strip and its hint text fade together through color_BombAreaAlpha,
                // which peaks at 0.7.
                spriteBatch.Draw(texture_bombarea, new Rectangle(0,500,480,120), null, Color.Yellow * color_BombAreaAlpha);
                DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_TOUCHBOMB, new Rectangle(0, 505, 480, 110), Alignment.Center, Color.White* color_BombAreaAlpha, 0.7f);
            }
            #endregion

            // Base buttons are drawn over the scene but under the overlay windows.
            base.DrawScreen(gameTime, spriteBatch);
            if (wnd_turretpanel.IsVisible)
            {
                wnd_turretpanel.DrawScreen(gameTime, spriteBatch);
            }

            #region LEVEL NAME
            // The caption and its black shadow, one pixel apart, scale with the caption
            // animation's zoom.
            if (!sa_levelname.IsAnimationComplete)
            {
                DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_LEVEL + " " + stageNo.ToString() + "-" + levelNo.ToString(), new Rectangle(0, 80, 480, 30), Alignment.Center, Color.Black, animTextContainer.Zoom * 1f);
                DrawingTools.DrawString(spriteBatch, theGame.font, theGame.gameSetting.Language.MSG_LEVEL + " " + stageNo.ToString() + "-" + levelNo.ToString(), new Rectangle(-1, 79, 480, 30),Alignment.Center, Color.White, animTextContainer.Zoom * 1f);
            }
            #endregion

            #region WEATHER
            if (isweather)
            {
                particleComponent.Draw(gameTime, spriteBatch);
            }
            #endregion

            #region LEVEL WINDOW
            if (wnd_levelend.IsVisible)
            {
                wnd_levelend.DrawScreen(gameTime, spriteBatch);
            }
            #endregion

            #region TOUCH EFFECT
            // istouched is cleared here, once the touch animation ends, which is what lets
            // TouchControl accept the next drop.
            if(istouched)
            {
                if (!(spriteTouch.IsAnimationComplete))
                {
                    
                    spriteTouch.Draw(gameTime, spriteBatch, pos_touch, SpriteEffects.None, 1.3f, 0, originTouch, Color.Red);
                }
                else
                    istouched = false;
            }

            #endregion

            // The pause window is drawn last so it covers everything, including the level-end
            // window.
            if (wnd_pausewind.IsVisible)
            {
                wnd_pausewind.DrawScreen(gameTime, spriteBatch);
            }
            spriteBatch.End();
        }
        #endregion
        #region RESET
        /// <summary>
        /// Restarts the same level. It resets the flags, disposes the windows, the background
        /// target, the floor bodies, all pools and object slots, the player and the world, then
        /// calls CreateLevel to rebuild from the level file. Buttons from LoadContent are kept.
        /// </summary>
        public void ResetGame()
        {
            activeExtraMode = ExtraMode.emNone;
            startDefeatMode = false;
            istouched = false;
            IsTanyaActive = false;
            IsJeepActive = false;
            isShowBombArea = false;
            isItemEarned = false;
            selectedItemInx = -1;

            // The windows are disposed and set to null. CreateLevel makes new ones.
            if (wnd_levelend != null)
                wnd_levelend.Dispose();
            if (wnd_pausewind != null)
                wnd_pausewind.Dispose();
            if (wnd_turretpanel != null)
                wnd_turretpanel.Dispose();

            wnd_levelend = null;
            wnd_pausewind = null;
            wnd_turretpanel = null;



            // The old background target is freed here, and CreateLevel renders a new one.
            if (render_backgr != null)
                render_backgr.Dispose();

            render_backgr = null;

            // Setting givedGifts to 0 means CheckGiftState gives no random gifts after a restart.
            // Heal gifts are not affected.
            givedGifts = 0;

            #region GameObjects
            collectedCoinsx = 0;
            // Floor bodies are removed from the world before world.Clear, then the list is emptied
            // for CreateLevel to refill.
            if (_bodyFloor != null)
            {
                for (int i = 0; i < _bodyFloor.Count; i++)
                    if (_bodyFloor[i] != null)
                    {
                        world.RemoveBody(_bodyFloor[i]);
                        _bodyFloor[i].Dispose();
                        _bodyFloor[i] = null;
                    }

                _bodyFloor.Clear();
            }

            if (_tempSoldierGameObject != null)
            {
                for (int i = 0; i < _tempSoldierGameObject.Count; i++)
                {
                    if (_tempSoldierGameObject[i] != null)
                    {
                        _tempSoldierGameObject[i].Dispose();
                        _tempSoldierGameObject[i] = null;
                    }
                }

                _tempSoldierGameObject.Clear();
            }
            // The pool lists are set to null, and CreateLevel's null checks create new ones.
            _tempSoldierGameObject = null;

            if (_tempTextGameObject != null)
            {
                for (int i = 0; i < _tempTextGameObject.Count; i++)
                {
                    if (_tempTextGameObject[i] != null)
                    {
                        _tempTextGameObject[i].Dispose();
                        _tempTextGameObject[i] = null;
                    }
                }
                _tempTextGameObject.Clear();
            }
            _tempTextGameObject = null;


            if (_tempPlanes != null)
            {
                for (int i = 0; i < _tempPlanes.Count; i++)
                {
                    if (_tempPlanes[i] != null)
                    {
                        _tempPlanes[i].Dispose();
                        _tempPlanes[i] = null;
                    }
                }
                _tempPlanes.Clear();
            }
            _tempPlanes = null;

            if (_tempHelis != null)
            {
                for (int i = 0; i < _tempHelis.Count; i++)
                {
                    if (_tempHelis[i] != null)
                    {
                        _tempHelis[i].Dispose();
                        _tempHelis[i] = null;
                    }
                }
                _tempHelis.Clear();
            }
            _tempHelis = null;



            if (_tempMissiles != null)
            {
                for (int i = 0; i < _tempMissiles.Count; i++)
                {
                    if (_tempMissiles[i] != null)
                    {
                        _tempMissiles[i].Dispose();
                        _tempMissiles[i] = null;
                    }
                }
                _tempMissiles.Clear();
            }
            _tempMissiles = null;

            for (int i = 0; i < gameObject.Length; i++)
            {
                if (gameObject[i] != null)
                {
                    gameObject[i].Dispose();
                    gameObject[i] = null;
                }
            }

            // A new set of 100 free slots replaces the disposed array.
            gameObject = null;
            gameObject = new GameObject[100];
            if (player != null)
                player.Dispose();
            player = null;
            // Old waves are dropped. CreateLevel builds a new WaveManager and reads the waves
            // again.
            wavemanager.Waves.Clear();
            world.Clear();
            world = null;
            #endregion
            // Reclaims the disposed level before building the new one, the same way CreateLevel
            // ends.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            // Rebuilds the level. The player appears later on the UI thread, and Update skips
            // frames until then.
            CreateLevel();

            ((Exterminator.Activity)theGame.activity).HideAd();
        }
        #endregion
        /// <summary>
        /// Releases everything the scene owns: floor bodies, then pools and object slots, the
        /// background target, the player, the wave manager, the windows and finally the world,
        /// followed by a forced collection and base.Dispose.
        /// </summary>
        public override void Dispose()
        {
            #region GameObjects Dispose
            // Bodies are removed while world still exists, since world is cleared and set to null
            // further down.
            if (_bodyFloor != null)
            {
                for (int i = 0; i < _bodyFloor.Count; i++)
                    if (_bodyFloor[i] != null)
                    {
                        world.RemoveBody(_bodyFloor[i]);
                        _bodyFloor[i].Dispose();
                        _bodyFloor[i] = null;
                    }

                _bodyFloor.Clear();
                _bodyFloor = null;
            }

            #region Temporary Objects
            if (_tempSoldierGameObject != null)
            {
                for (int i = 0; i < _tempSoldierGameObject.Count; i++)
                {
                    if (_tempSoldierGameObject[i] != null)
                    {
                        _tempSoldierGameObject[i].Dispose();
                        _tempSoldierGameObject[i] = null;
                    }
                }

                _tempSoldierGameObject.Clear();
                _tempSoldierGameObject = null;
            }
            if (_tempTextGameObject != null)
            {
                for (int i = 0; i < _tempTextGameObject.Count; i++)
                {
                    if (_tempTextGameObject[i] != null)
                    {
                        _tempTextGameObject[i].Dispose();
                        _tempTextGameObject[i] = null;
                    }
                }
                _tempTextGameObject.Clear();
                _tempTextGameObject = null;
            }

            if (_tempPlanes != null)
            {
                for (int i = 0; i < _tempPlanes.Count; i++)
                {
                    if (_tempPlanes[i] != null)
                    {
                        _tempPlanes[i].Dispose();
                        _tempPlanes[i] = null;
                    }
                }
                _tempPlanes.Clear();
                _tempPlanes = null;
            }

            if (_tempHelis != null)
            {
                for (int i = 0; i < _tempHelis.Count; i++)
                {
                    if (_tempHelis[i] != null)
                    {
                        _tempHelis[i].Dispose();
                        _tempHelis[i] = null;
                    }
                }
                _tempHelis.Clear();
            }
            _tempHelis = null;

            if (_tempMissiles != null)
            {
                for (int i = 0; i < _tempMissiles.Count; i++)
                {
                    if (_tempMissiles[i] != null)
                    {
                        _tempMissiles[i].Dispose();
                        _tempMissiles[i] = null;
                    }
                }
                _tempMissiles.Clear();
            }
            _tempMissiles = null;
            #endregion

            // A null check here lets Dispose run after a path that already set gameObject to null.
            if (gameObject != null)
            {
                for (int i = 0; i < gameObject.Length; i++)
                {
                    if (gameObject[i] != null)
                    {
                        gameObject[i].Dispose();
                        gameObject[i] = null;
                    }
                }
            }
            gameObject = null;
            #endregion

            if (render_backgr != null)
                render_backgr.Dispose();

            render_backgr = null;
            if (player != null)
                player.Dispose();
            player = null;
            wavemanager = null;

            if (wnd_levelend != null)
                wnd_levelend.Dispose();
            if (wnd_pausewind != null)
                wnd_pausewind.Dispose();
            if (wnd_turretpanel != null)
                wnd_turretpanel.Dispose();

            wnd_levelend = null;
            wnd_pausewind = null;
            wnd_turretpanel = null;
            // World is cleared only when present, and set to null either way.
            if (world != null)
                world.Clear();
            world = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            // Base disposal runs last, after every object that may reference the scene is gone.
            base.Dispose();
        }



    }
}
