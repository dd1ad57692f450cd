/*
 * Runs one pooled paratrooper enemy through its life: it drops from above the screen, optionally
 * on a rope, opens a parachute at a random height, throws or fires while hanging, fires from the
 * ground after landing, and plays a death or explosion animation. The constructor builds two
 * physics bodies, the soldier and the parachute, joined by a revolute joint that stays disabled
 * until the chute opens. It also picks per-type stats through PrepareSoldier and preallocates a
 * bullet pool. RegenerateSoldier must be called to reset all per-life state and make the soldier
 * active. After that, Update runs one state per frame (rope, parachute, ground or free fall),
 * while Hit, Kill and SetObjectOnGround move it between states and Draw marks it IsNasted once the
 * death animation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Dynamics;

using Engine;
using Engine.Sprite;
using Engine.Farseer;
using Engine.Helper;
using Sprite.Enemies;

namespace Engine.Objects.Enemies
{
    /// <summary>
    /// Relies on GameObject for theGame, theWorld, theScene, Life, TotalLife and the IsActive,
    /// IsDied, IsOnGround, IsForezen and IsNasted flags that Update and Draw test.
    /// </summary>
    public class Soldier : GameObject
    {
        /// <summary>
        /// Created disabled in the constructor and enabled only when the parachute opens in Update;
        /// RemoveParachute and Deactivate disable it again.
        /// </summary>
        private Joint joint_parasoldier;

        /// <summary>
        /// Soldier body built from the "soldier_mask" image; its position is in simulation units
        /// and is converted to display pixels for drawing and for every height check.
        /// </summary>
        public Body body { get; private set; }

        /// <summary>
        /// Kinematic parachute body; while the chute is open Update sets its velocity and rotation,
        /// and the soldier hangs from it through the joint.
        /// </summary>
        public Body bodyPara { get; private set; }

        #region Properties
        /// <summary>
        /// When true, the parachute branch of Update runs the throw timer; types 3, 4, 5, 7 and 8
        /// always have it set.
        /// </summary>
        public bool IsCanThrow { get; set; }

        /// <summary>
        /// Gates firing on the ground and whether the constructor loads shootAnimation at all.
        /// </summary>
        public bool IsCanShoot { get; set; }

        /// <summary>
        /// Lets Fire shoot while airborne, makes Throw fire instead of throwing, and makes Draw
        /// turn the sprite toward the player in the air.
        /// </summary>
        public bool IsCanShootOnAir { get; set; }

        /// <summary>
        /// Set by PrepareSoldier; the three pooled bullets are created with three times this value.
        /// </summary>
        public float Damage { get; private set; }

        /// <summary>
        /// Set by Hit and cleared by the completion handler of the fade-out animation.
        /// </summary>
        private bool isShowLifeBar;

        /// <summary>
        /// Background of the life bar: the left edge is the sprite's left edge (body position minus
        /// origin), it sits half the idle texture height above the sprite's top, its full width
        /// equals the idle texture height and it is 6 pixels tall.
        /// </summary>
        private Rectangle lifebarBackBounds
        {
            get
            {
                int left = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
                int top = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
                return new Rectangle(left, top - idleAnimation.Texture.Height / 2, (int)(idleAnimation.Texture.Height * TotalLife / TotalLife), 6);
            }
        }

        /// <summary>
        /// Fill inset by one pixel inside the background; the width scales with Life/TotalLife,
        /// e.g. idle height 40, Life 1, TotalLife 2 gives (int)(40 * 1 / 2) - 1 = 19 pixels.
        /// </summary>
        private Rectangle lifebarBounds
        {
            get
            {
                int left = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
                int top = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
                return new Rectangle(left + 1, top - idleAnimation.Texture.Height / 2 + 1, (int)(idleAnimation.Texture.Height * Life / TotalLife) - 1, 4);
            }
        }

        #endregion

        /// <summary>
        /// Stays true until the soldier first passes openparachutePositionY; Update checks the
        /// height each frame only while no rope, parachute or ground state applies.
        /// </summary>
        private bool isfirstjump = true;
        /// <summary>
        /// Radians added to the parachute rotation on every Update, not per second; the sign flips
        /// every 2 seconds to make the chute sway.
        /// </summary>
        private float angleIncrementParachute = 0.001f;

        /// <summary>
        /// Both flags are handed to the bullets created in the constructor, which runs after
        /// PrepareSoldier has set them for types 5, 7 and 8.
        /// </summary>
        public bool IsFireTracer;
        public bool IsFireThrowable;

        #region Area of textures box
        private Animation paraAnimation;
        private Animation idleAnimation;
        private Animation shootAnimation;
        private Animation throwAnimation;
        private Animation dieAnimation;
        /// <summary>
        /// Pixel offset added where death animations are drawn, both for the soldier and for a
        /// parachute that was shot.
        /// </summary>
        private Vector2 pos_diesoldier = new Vector2(13, 12);
        /// <summary>
        /// Draw scale of the death animation: 1.9 normally, 1 when Kill plays the bomb explosion;
        /// RegenerateSoldier sets 1.9 back.
        /// </summary>
        private float _zoom = 1.9f;

        private Texture2D texture_lifebarback;
        private Texture2D texture_lifebar;
        /// <summary>
        /// Tint for the parachute and death draws; this class never changes it.
        /// </summary>
        private Color color = Color.White;
        /// <summary>
        /// Chosen once in the constructor: hit and fall sounds for regular soldiers, bomb and
        /// whistle sounds for explosive ones.
        /// </summary>
        private SoundEffectInstance snd_hit;
        private SoundEffectInstance snd_fall;
        #endregion

        #region Animations
        /// <summary>
        /// spriteSoldier plays the idle, roped, shoot, throw and death animations on the soldier;
        /// spritePara plays the parachute, and after HitParachute the die animation at
        /// lastParaPosition.
        /// </summary>
        private AnimationPlayer spriteSoldier;
        private AnimationPlayer spritePara;
        #endregion

        #region Area of origin
        /// <summary>
        /// Center of the idle texture in pixels; it is the sprite's rotation origin and the anchor
        /// for both life bar rectangles.
        /// </summary>
        public Vector2 origin;
        private Vector2 originPara;
        /// <summary>
        /// Center of one die frame scaled by 1.5. Kill replaces it for the explosion and
        /// RegenerateSoldier recomputes it.
        /// </summary>
        private Vector2 originDie;


        #endregion

        #region Area of bullets

        /// <summary>
        /// Preallocated pool searched by FindBullet: one handbomb_1, one handbomb_2 and three
        /// copies of bulletName, so at most three of this soldier's bullets can be active at once.
        /// </summary>
        private List<EnemyBullet> blts = new List<EnemyBullet>();

        /// <summary>
        /// Defaults that PrepareSoldier overrides for types 5, 7, 8 (bullet) and 6 (bomb);
        /// FindBullet matches pool entries by these names.
        /// </summary>
        private string bulletName = "bullet_1";
        private string bombName = "handbomb_1";

        #endregion

        /// <summary>
        /// Soldier type; it selects stats in PrepareSoldier, animation ids such as
        /// "soldier_3_idle", and the parachute and muzzle offsets.
        /// </summary>
        public int soldierno;


        /// <summary>
        /// Copies of what PrepareSoldier produced, taken in the constructor so RegenerateSoldier
        /// can restore them on every reuse.
        /// </summary>
        private bool isexplosive;
        private float maxthrowtime;

        /// <summary>
        /// True while the chute is open and attached; the parachute branch of Update runs only
        /// while this is set and there is no rope.
        /// </summary>
        private bool hasparachute;
        /// <summary>
        /// Set by Throw for non-explosive soldiers; Update releases the bomb once the throw
        /// animation has completed.
        /// </summary>
        private bool isShooting;

        /// <summary>
        /// Facing used both for the sprite and as the direction passed to activated bullets.
        /// </summary>
        private SpriteEffects sp;

        /// <summary>
        /// Parachute descent speed in display pixels per second, converted to simulation units in
        /// Update.
        /// </summary>
        private float dropSpeed;
        /// <summary>
        /// Display-space Y at which the parachute opens, picked randomly in RegenerateSoldier.
        /// </summary>
        private int openparachutePositionY;

        /// <summary>
        /// Display-space Y at which a roped soldier lets go of the rope.
        /// </summary>
        private int ropeend;
        /// <summary>
        /// While true the body is kinematic and Update moves it down at a fixed 20 pixels per
        /// second.
        /// </summary>
        public bool IsHasRope;

        #region Area of wait times
        /// <summary>
        /// Countdowns in seconds, reduced by the frame's elapsed time in Update and clamped at
        /// zero.
        /// </summary>
        private float wait_ParaRotator;
        private float wait_fireReloadTime;
        private float wait_throwTime;
        private float wait_hittime;
        /// <summary>
        /// How long the life bar stays fully shown; the fade-in completion handler sets it to 2.5
        /// seconds.
        /// </summary>
        private float wait_hitlifebar;

        /// <summary>
        /// Ground reload period and throw period; PrepareSoldier replaces the throw period with a
        /// random whole number of seconds.
        /// </summary>
        private float MAX_wait_fireReloadTime = 2f;
        private float MAX_wait_throwTime = 3f;

        /// <summary>
        /// Its Zoom holds the life bar opacity: it is multiplied into the bar color and animated
        /// from 0 to 0.7 and back.
        /// </summary>
        private AnimationObjectContainer sacontainer = new AnimationObjectContainer();
        private ScreenAnimation sa_lifebarvisible = new ScreenAnimation();
        private ScreenAnimation sa_lifebarinvisible = new ScreenAnimation();



        /// <summary>
        /// Soldier tint: white normally, blinking Tomato after a hit, SkyBlue while frozen.
        /// </summary>
        private Color spriteColor = Color.White;
        /// <summary>
        /// Interval between blink toggles during the hit flash.
        /// </summary>
        private float wait_hitsteptime = 0.5f;

        #endregion

        /// <summary>
        /// After the parachute is shot, its die animation is drawn at the fixed display position
        /// stored in lastParaPosition.
        /// </summary>
        private bool isparachutehit;
        private Vector2 lastParaPosition;

        private Texture2D text_para;

        /// <summary>
        /// Order matters: PrepareSoldier must run first because the bullet pool reads Damage,
        /// bulletName and the fire flags, the collision setup reads IsExplosive, and loading
        /// shootAnimation reads IsCanShoot. Both bodies end up disabled and IsActive false, so the
        /// soldier stays dormant until RegenerateSoldier.
        /// </summary>
        public Soldier(GameEngine pTheGame, World pWorld, Scenes.WorldScene pScene, int pSoldierNo)
            : base(pTheGame, pWorld, pScene)
        {
            soldierno = pSoldierNo;

            //overriding area of textures

            texture_lifebarback = theGame.engineContent.FindTexureByID("lifebar_back");
            texture_lifebar = theGame.engineContent.FindTexureByID("lifebar_fr");
            text_para = theGame.engineContent.FindTexureByID("soldier_1_para");
            dieAnimation = theGame.engineContent.FindAnimationByID("die");
            paraAnimation = new Animation(text_para, 0.4f, false);
            //end of area



            #region Lifebar animation objects
            // Lifebar visible animation
            sacontainer.Zoom = 0;
            // Fade-in zooms the container from 0 to 0.7 at speed 2; on completion it starts the
            // 2.5 second hold in wait_hitlifebar.
            sa_lifebarvisible.Elements.Add(new AnimElement()
            {
                Elemement = sacontainer,
                AnimationType = enumAnimType.atZoomOut,
                StartPos = new Vector2(0, 0),
                EndPos = new Vector2(0.7f, 0),
                IsDone = false,
                Speed = 2f
            });
            sa_lifebarvisible.OnAnimationComplete += (s, e) =>
            {
                wait_hitlifebar = 2.5f;
            };

            //Lifebar invisible animation
            sa_lifebarinvisible.Elements.Add(new AnimElement()
            {
                Elemement = sacontainer,
                AnimationType = enumAnimType.atZoomIn,
                StartPos = new Vector2(0.7f, 0),
                EndPos = new Vector2(0, 0),
                IsDone = false,
                Speed = 1f,
            });
            // Fade-out only hides the bar when it finishes, so the bar stays drawn, getting
            // fainter, until then.
            sa_lifebarinvisible.OnAnimationComplete += (s, e) =>
            {
                isShowLifeBar = false;
            };
            #endregion

            #region Prepare soldier and which kind of missiles will use
            // Sets stats, names and flags that the lines below depend on.
            PrepareSoldier();

            //explosive granades
            blts.Add(new EnemyBullet(theGame, theWorld, theScene, "handbomb_1", 10, false, true, false, false));
            // The two handbombs have fixed damage of 10 and 8, independent of Damage; the bullets
            // below get Damage * 3, e.g. type 2 with Damage 3 deals 9 per bullet.
            blts.Add(new EnemyBullet(theGame, theWorld, theScene, "handbomb_2", 8, false, true, true, false));
            //bullets
            blts.Add(new EnemyBullet(pTheGame, pWorld, pScene, bulletName, Damage * 3, IsFireTracer, IsFireThrowable, IsFireThrowable, IsFireThrowable));
            blts.Add(new EnemyBullet(pTheGame, pWorld, pScene, bulletName, Damage * 3, IsFireTracer, IsFireThrowable, IsFireThrowable, IsFireThrowable));
            blts.Add(new EnemyBullet(pTheGame, pWorld, pScene, bulletName, Damage * 3, IsFireTracer, IsFireThrowable, IsFireThrowable, IsFireThrowable));
            #endregion


            #region CreatingBodies
            body = Engine.Helper.PhysicHelper.CreateBodyFromImage(pWorld, pTheGame.engineContent.FindTexureByID("soldier_mask"), 1f);
            body.Enabled = true;

            // IsHasRope has not been set yet at this point; RegenerateSoldier sets the body type
            // again for every life.
            if (IsHasRope)
                body.BodyType = BodyType.Kinematic;
            else
                body.BodyType = BodyType.Dynamic;

            body.Rotation = 0;
            // Keeps the soldier upright; Fire's aim vector and the drawn rotation both come from
            // body.Rotation.
            body.FixedRotation = true;
            // Stores this soldier on the body, the same as on bodyPara below, so either body leads
            // back to this object.
            body.UserData = this;
            body.Enabled = false;

            // Explosive soldiers use Cat12 and additionally collide with Cat2; all others use
            // Cat10 like the parachute.
            if (IsExplosive)
            {
                body.CollisionCategories = Category.Cat12;
            }
            else
            {
                body.CollisionCategories = Category.Cat10;
            }

            if (IsExplosive)
                body.CollidesWith = (Category.Cat1 | Category.Cat2 | Category.Cat30 | Category.Cat31);
            else
                body.CollidesWith = (Category.Cat1 | Category.Cat30 | Category.Cat31);

            // Spawns 30 to 449 pixels across and 40 pixels above the top, since Random.Next
            // excludes its upper bound.
            var pos = new Vector2(theScene.random.Next(30, 450), -40);
            body.Position = ConvertUnits.ToSimUnits(pos);
            body.OnCollision += theScene.OnCollision;

            // body parachute creating
            var cont = theGame.engineContent.FindVerticesById("soldier_para");
            bodyPara = Engine.Farseer.PhysicHelper.CreateBodyFromVertices(theWorld, cont.Vertics, 1f);
            bodyPara.BodyType = BodyType.Kinematic;
            bodyPara.UserData = this;
            bodyPara.Rotation = 0;
            bodyPara.CollisionCategories = Category.Cat10;
            bodyPara.CollidesWith = (Category.Cat1 | Category.Cat30 | Category.Cat31);
            bodyPara.Enabled = false;

            // Type 1 hangs 4 pixels left and 22 pixels below the chute, others 18 pixels below;
            // Update repeats these offsets when the chute opens.
            if (soldierno == 1)
                bodyPara.Position = new Vector2(body.Position.X - ConvertUnits.ToSimUnits(4), body.Position.Y - ConvertUnits.ToSimUnits(22));
            else
                bodyPara.Position = new Vector2(body.Position.X, body.Position.Y - ConvertUnits.ToSimUnits(18));

            bodyPara.OnCollision += theScene.OnCollision;

            // Both bodies are already positioned, so the joint binds them in this relative
            // placement; it stays disabled until the chute opens.
            joint_parasoldier = JointFactory.CreateRevoluteJoint(theWorld, bodyPara, body, Vector2.Zero);
            joint_parasoldier.CollideConnected = false;
            joint_parasoldier.Enabled = false;

            #endregion

            // Animation ids are built from soldierno, so every type needs matching "_idle" and
            // "_throw" entries in the content.
            idleAnimation = theGame.engineContent.FindAnimationByID("soldier_" + soldierno + "_idle");
            
            // Non-shooting types never load shootAnimation, and only Fire plays it.
            if (IsCanShoot)
                shootAnimation = theGame.engineContent.FindAnimationByID("soldier_" + soldierno + "_shoot");
                
            throwAnimation = theGame.engineContent.FindAnimationByID("soldier_" + soldierno + "_throw");
                
                
            
            spriteSoldier.PlayAnimation(idleAnimation);
            spritePara.PlayAnimation(paraAnimation);

            origin = new Vector2(idleAnimation.Texture.Width / 2f, idleAnimation.Texture.Height / 2f);
            // for parachute
            originPara = new Vector2(text_para.Width / 2f, text_para.Height / 2f);

            //for soldier die
            originDie = new Vector2((dieAnimation.Texture.Width / dieAnimation.FrameCount * 1.5f) / 2, (dieAnimation.Texture.Height * 1.5f) / 2);

            // Keeps Update and Draw returning early until RegenerateSoldier activates the soldier.
            IsActive = false;

            // Cached so RegenerateSoldier can restore the per-type values.
            isexplosive = IsExplosive;
            maxthrowtime = MAX_wait_throwTime;

            // Random.Next(1, 10) picks one of snd_hit1 to snd_hit9, while Next(1, 2) can only
            // return 1, so explosive soldiers always get "snd_bomb1".
            if (!IsExplosive)
            {
                snd_hit = theGame.engineContent.FindSoundById("snd_hit" + theScene.random.Next(1, 10).ToString()).SoundEffect.CreateInstance();
                snd_fall = theGame.engineContent.FindSoundById("snd_fall").SoundEffect.CreateInstance();
            }
            else
            {
                snd_hit = theGame.engineContent.FindSoundById("snd_bomb" + theScene.random.Next(1, 2).ToString()).SoundEffect.CreateInstance();
                snd_fall = theGame.engineContent.FindSoundById("snd_whistle").SoundEffect.CreateInstance();
            }
           
        }

        /// <summary>
        /// Linear scan for the first inactive pool entry with the requested texture name; it
        /// activates that entry with facing, start and target and returns it. When every matching
        /// entry is in flight it returns null, and callers pass the result straight to
        /// InsertGameObject.
        /// </summary>
        private EnemyBullet FindBullet(string pTexture, SpriteEffects pSp, Vector2 pPos, Vector2 pTargetpos)
        {
            for (int i = 0; i < blts.Count; i++)
            {
                if (blts[i].IsActive == false && blts[i].TextureName == pTexture)
                {
                    blts[i].ActivateBullet(pSp, pPos, pTargetpos);
                    return blts[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Reuses a pooled soldier for a new life: it resets life, flags, timers, tint and
        /// animation frames and re-enables the soldier body, while the parachute body stays off
        /// until the chute opens. pPos is used only when pRoped is true; otherwise the soldier
        /// spawns at a random spot above the screen.
        /// </summary>
        public void RegenerateSoldier(float pDropSpeed, bool pIsCanThrow, bool pRoped, Vector2 pPos, int pRopeEnd)
        {
            IsActive = true;
            angleIncrementParachute = 0.001f;
            isShowLifeBar = false;
            Life = TotalLife;
            isfirstjump = true;
            hasparachute = false;
            isShooting = false;
            sp = SpriteEffects.None;

            IsHasRope = false;
            isparachutehit = false;
            _zoom = 1.9f;

            wait_hitlifebar = 0;
            wait_ParaRotator = 0;
            wait_fireReloadTime = 0;
            MAX_wait_fireReloadTime = 2;
            wait_throwTime = 0;
            MAX_wait_throwTime = maxthrowtime;

            spriteColor = Color.White;
            wait_hittime = 0f;
            wait_hitsteptime = 0.5f;


            IsCanThrow = pIsCanThrow;
            IsExplosive = isexplosive;

            // These types throw whatever pIsCanThrow says, matching the types PrepareSoldier marks
            // as throwers.
            if (soldierno == 3 || soldierno == 4 || soldierno == 5 || soldierno == 7 || soldierno == 8)
            {
                IsCanThrow = true;
            }

            dropSpeed = pDropSpeed;
            ropeend = pRopeEnd;

            // Roped soldiers open between 20 and 99 pixels below the rope end, e.g. pRopeEnd 200
            // gives 220 to 299; others open between 5 and 79 pixels.
            if (pRoped)
                openparachutePositionY = theScene.random.Next(pRopeEnd + 20, pRopeEnd + 100);
            else
                openparachutePositionY = theScene.random.Next(5, 80);

            IsHasRope = pRoped;
            var pos = new Vector2(theScene.random.Next(30, 450), -40);

            if (IsHasRope)
                pos = pPos;

            if (IsHasRope)
                body.BodyType = BodyType.Kinematic;
            else
                body.BodyType = BodyType.Dynamic;

            
            // Rewinds both players so animations finished in the previous life start again from
            // their first frame.
            spriteSoldier.IsAnimationComplete = false;
            spriteSoldier.FrameIndex = 0;
            spritePara.IsAnimationComplete = false;
            spritePara.FrameIndex = 0;

            if (IsHasRope)
                spriteSoldier.PlayAnimation(theGame.engineContent.FindAnimationByID("soldier_1_roped"));
            else
                spriteSoldier.PlayAnimation(idleAnimation);

            spritePara.PlayAnimation(paraAnimation);

            // Arms the throw timer at its full period, so the first throw comes MAX_wait_throwTime
            // seconds after the parachute opens, because the timer only runs in the parachute
            // branch.
            if (IsCanThrow) { wait_throwTime = MAX_wait_throwTime; }
            body.Position = ConvertUnits.ToSimUnits(pos);

            body.Enabled = true;
            body.Rotation = 0;

            // The parachute body stays off until Update opens the chute, so it does not collide
            // during the drop.
            bodyPara.Enabled = false;
            bodyPara.Rotation = 0;
            //for soldier die
            originDie = new Vector2((dieAnimation.Texture.Width / dieAnimation.FrameCount * 1.5f) / 2, (dieAnimation.Texture.Height * 1.5f) / 2);


        }

        /// <summary>
        /// Per-type stat table, called once from the constructor, so each instance keeps its random
        /// throw period for its whole lifetime. Random.Next(a, b) gives whole seconds from a to b -
        /// 1, e.g. type 3 throws every 4 to 7 seconds. Types 3 and 4 are explosive and never shoot;
        /// a soldierno outside 1 to 8 leaves every default unchanged.
        /// </summary>
        private void PrepareSoldier()
        {
            switch (soldierno)
            {
                case 1:
                    TotalLife = 1f;
                    Life = TotalLife;
                    Damage = 2.5f;
                    IsCanShoot = true;
                    IsExplosive = false;
                    MAX_wait_throwTime = theScene.random.Next(4, 6);
                    break;
                
                case 2:
                    TotalLife = 1.5f;
                    Life = TotalLife;
                    Damage = 3f;
                    IsCanShoot = true;
                    IsExplosive = false;
                    MAX_wait_throwTime = theScene.random.Next(3, 6);
                    break;
                
                case 3:
                    TotalLife = 2f;
                    Life = TotalLife;
                    Damage = 6f;
                    IsCanShoot = false;
                    IsCanThrow = true;
                    IsExplosive = true;
                    MAX_wait_throwTime = theScene.random.Next(4, 8);
                    break;
                
                case 4:
                    TotalLife = 1f;
                    Life = TotalLife;
                    Damage = 8f;
                    IsCanShoot = false;
                    IsCanThrow = true;
                    IsExplosive = true;
                    MAX_wait_throwTime = theScene.random.Next(4, 6);
                    break;

                case 5:
                    bulletName = "bullet_2";
                    TotalLife = 2f;
                    Life = TotalLife;
                    Damage = 4f;
                    IsCanShoot = true;
                    IsCanThrow = true;
                    IsExplosive = false;
                    IsCanShootOnAir = true;
                    IsFireTracer = true;
                    MAX_wait_throwTime = theScene.random.Next(4, 6);
                    break;

                case 6:
                    bombName = "handbomb_2";
                    TotalLife = 1.5f;
                    Life = TotalLife;
                    Damage = 4f;
                    IsCanShoot = true;
                    IsExplosive = false;
                    MAX_wait_throwTime = theScene.random.Next(5, 7);
                    break;

                case 7:
                    bulletName = "bullet_6";
                    TotalLife = 3f;
                    Life = TotalLife;
                    Damage = 4f;
                    IsCanShoot = true;
                    IsCanThrow = true;
                    IsExplosive = false;
                    IsCanShootOnAir = true;
                    IsFireThrowable = true;
                    MAX_wait_throwTime = theScene.random.Next(4, 6);
                    break;

                case 8:
                    bulletName = "bullet_7";
                    TotalLife = 3f;
                    Life = TotalLife;
                    Damage = 6f;
                    IsCanShoot = true;
                    IsCanThrow = true;
                    IsExplosive = false;
                    IsCanShootOnAir = true;
                    IsFireTracer = true;
                    MAX_wait_throwTime = theScene.random.Next(4, 6);
                    break;
            }
        }

        #region soldier operations
        /// <summary>
        /// Records where the chute was, plays the die animation on the parachute player, detaches
        /// the chute, then awards one coin with a floating "1" and plays the fall sound at 0.4. The
        /// soldier then falls on its dynamic body; isfirstjump is already false, so no new chute
        /// opens, and landing goes to Kill through SetObjectOnGround.
        /// </summary>
        public void HitParachute()
        {
            lastParaPosition = ConvertUnits.ToDisplayUnits(bodyPara.Position) + pos_diesoldier;
            spritePara.PlayAnimation(dieAnimation);
            isparachutehit = true;
            RemoveParachute();
            theScene.AddCoins(1);

            theScene.AddGameObject(theScene.FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(body.Position), "1"));
            theGame.PlaySound(snd_fall, 0.4f);
        }

        /// <summary>
        /// Clears the flag before the null check, so the parachute branch of Update stops even if
        /// there is no parachute body.
        /// </summary>
        private void RemoveParachute()
        {
            hasparachute = false;
            if (bodyPara == null)
                return;

            joint_parasoldier.Enabled = false;
            bodyPara.Enabled = false;
        }

        /// <summary>
        /// Explosive soldiers swap to the "bombexplosion" animation at scale 1, with an origin
        /// built from the texture height on both axes; others play the die animation. Stopping
        /// snd_fall cuts the whistle or fall sound before the hit sound plays.
        /// </summary>
        public override void Kill()
        {
            if (hasparachute)
                RemoveParachute();

            body.Enabled = false;
            IsHasRope = false;

            if (IsExplosive)
            {
                _zoom = 1f;
                spriteSoldier.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
                originDie = new Vector2(spriteSoldier.Animation.Texture.Height / 2f, spriteSoldier.Animation.Texture.Height / 2f);
            }
            else
                spriteSoldier.PlayAnimation(dieAnimation);

            theGame.StopSound(snd_fall);
            theGame.PlaySound(snd_hit, 1);

            base.Kill();
        }

        /// <summary>
        /// Every hit stops any fade-out and restarts the fade-in. A lethal hit kills the soldier
        /// and awards TotalLife * 8 coins through Convert.ToInt32 rounding, e.g. 1.5 * 8 = 12. A
        /// survivable hit starts a 0.3 second blink that toggles the tint every 0.06 seconds, about
        /// five toggles.
        /// </summary>
        public override void Hit(float pDamage)
        {
            Life -= pDamage;
            isShowLifeBar = true;
            sa_lifebarinvisible.Stop();
            sa_lifebarvisible.Reset();

            if (Life <= 0)
            {
                Kill();
                theScene.AddCoins(Convert.ToInt32(TotalLife * 8));
                theScene.AddGameObject(theScene.FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(body.Position), Convert.ToInt32(TotalLife * 8).ToString()));
            }
            else
            {
                wait_hittime = 0.3f;
                wait_hitsteptime = 0.06f;
            }

            base.Hit(pDamage);
        }

       

        /// <summary>
        /// Landing under a parachute detaches it and arms the reload timer, so the first ground
        /// shot comes MAX_wait_fireReloadTime seconds later. Landing without one kills the soldier,
        /// which covers explosive soldiers that released their chute in Throw and soldiers whose
        /// chute was shot.
        /// </summary>
        public override void SetObjectOnGround()
        {
            if (hasparachute)
            {
                wait_fireReloadTime = MAX_wait_fireReloadTime;
                RemoveParachute();
            }
            else
                Kill();

            base.SetObjectOnGround();
        }

        /// <summary>
        /// Only defers to the base; Update reads IsForezen to slow the chute, stop throws and
        /// ground fire, and tint the sprite.
        /// </summary>
        public override void SetFrozen()
        {
            base.SetFrozen();
        }

        /// <summary>
        /// Restarts the shoot animation and spawns a bullet 6 pixels above the body center (2
        /// pixels for types 1, 5 and 7), pushed along the body's facing vector. Since rotation is
        /// fixed at 0, that vector is (1, 0) in display units converted to simulation units. It
        /// fires only on the ground or for air shooters; it aims at the player's body, or 40 pixels
        /// below it while this soldier is airborne.
        /// </summary>
        private void Fire()
        {
            spriteSoldier.FrameIndex = 0;
            spriteSoldier.IsAnimationComplete = false;
            spriteSoldier.PlayAnimation(shootAnimation);

            var angle = ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(body.Rotation), (float)Math.Sin(body.Rotation)));
            Vector2 loc;
            if (soldierno != 1 && soldierno != 5 && soldierno != 7)
                loc = body.Position - ConvertUnits.ToSimUnits(0, 6) + angle * 2;
            else
                loc = body.Position - ConvertUnits.ToSimUnits(0, 2) + angle * 2;


            if (IsOnGround || IsCanShootOnAir)
                theScene.InsertGameObject(0, FindBullet(bulletName, sp, loc,
                    IsFireThrowable ? (IsOnGround ? theScene.player.body.Position : theScene.player.body.Position + ConvertUnits.ToSimUnits(new Vector2(0, 40)))
                    : (IsOnGround ? theScene.player.body.Position : theScene.player.body.Position + ConvertUnits.ToSimUnits(new Vector2(0, 40)))));
                                
        }

        /// <summary>
        /// Air shooters fire instead of throwing. Explosive soldiers release their own parachute,
        /// so the soldier itself drops as the bomb and explodes on landing through
        /// SetObjectOnGround. Others start the throw animation and set isShooting so Update
        /// releases the bomb when the animation ends.
        /// </summary>
        private void Throw()
        {

            if (IsCanShootOnAir)
            {
                Fire();
                return;
            }

            spriteSoldier.FrameIndex = 0;
            spriteSoldier.IsAnimationComplete = false;
            spriteSoldier.PlayAnimation(throwAnimation);

            if (IsExplosive)
            {
                RemoveParachute();
            }
            else
                isShooting = true;
        }

        /// <summary>
        /// Switching to a dynamic body hands the fall to gravity; the parachute still opens later
        /// at openparachutePositionY through the isfirstjump branch of Update.
        /// </summary>
        public void RemoveRope()
        {
            body.BodyType = BodyType.Dynamic;
            IsHasRope = false;
            spriteSoldier.PlayAnimation(idleAnimation);
        }
        #endregion

        /// <summary>
        /// Returns early for inactive, dead or nested soldiers. The branches below are exclusive
        /// and checked in priority order: rope, then parachute, then ground, then the free-fall
        /// check for opening the chute.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (IsNasted || !IsActive || IsDied)
                return;

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Each life bar animation advances only while it is still running; both may run in the
            // same frame until Hit stops the fade-out.
            if (!sa_lifebarvisible.IsAnimationComplete)
                sa_lifebarvisible.Update(gameTime);

            if (!sa_lifebarinvisible.IsAnimationComplete)
                sa_lifebarinvisible.Update(gameTime);

            // When the hold expires, opacity is set to the faded-in 0.7 and the fade-out starts.
            if (wait_hitlifebar > 0)
            {
                wait_hitlifebar = Math.Max(0, wait_hitlifebar - elapsed);
                if (wait_hitlifebar <= 0)
                {
                    wait_hitlifebar = 0;
                    sacontainer.Zoom = 0.7f;
                    sa_lifebarinvisible.Reset();
                }
            }


            // During the hit flash the tint alternates between Tomato and white every 0.06
            // seconds, and it is forced back to white when the flash ends.
            if (wait_hittime > 0)
            {
                wait_hittime = Math.Max(0f, wait_hittime - elapsed);
                wait_hitsteptime = Math.Max(0f, wait_hitsteptime - elapsed);

                if (wait_hitsteptime <= 0)
                {
                    wait_hitsteptime = 0.06f;
                    if (spriteColor != Color.Tomato)
                        spriteColor = Color.Tomato;
                    else
                        spriteColor = Color.White;
                }

                if (wait_hittime <= 0)
                {
                    wait_hittime = 0f;
                    wait_hitsteptime = 0f;
                    spriteColor = Color.White;
                }
            }

            // Only a white tint is replaced, so a Tomato blink frame shows over the frozen blue,
            // and blue returns on the next white frame.
            if (IsForezen)
            {
                if (spriteColor == Color.White)
                    spriteColor = Color.SkyBlue;
            }
            else
            {
                if (spriteColor == Color.SkyBlue)
                    spriteColor = Color.White;
            }


            // The kinematic body moves at a fixed 20 pixels per second and lets go of the rope
            // once its display Y reaches ropeend.
            if (IsHasRope)
            {
                body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0, 20));
                if (IsHasRope && ConvertUnits.ToDisplayUnits(body.Position).Y >= ropeend)
                    RemoveRope();
            }
            else if (hasparachute)
            {
                // Frozen soldiers sink at 2 pixels per second instead of dropSpeed.
                if (IsForezen)
                    bodyPara.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0, 2));
                else
                    bodyPara.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0, dropSpeed));

                // Rotating parachute
                                                
                if (wait_ParaRotator > 0)
                {
                    wait_ParaRotator = Math.Max(0, wait_ParaRotator - elapsed);
                    if (wait_ParaRotator <= 0)
                    {
                        angleIncrementParachute *= -1;
                        wait_ParaRotator = 2f;
                    }
                }
                else
                    wait_ParaRotator = 2f;

                // The increment is per frame, so at 60 updates per second the chute turns about
                // 0.12 radians before the sign flips.
                bodyPara.Rotation = bodyPara.Rotation + angleIncrementParachute;

                // Freezing pauses the throw timer as well as any bomb waiting to be released.
                if (!IsForezen && IsCanThrow)
                {
                    // throw 
                    if (wait_throwTime > 0)
                    {
                        wait_throwTime = Math.Max(0, wait_throwTime - elapsed);
                        if (wait_throwTime <= 0)
                        {
                            Throw();
                            wait_throwTime = MAX_wait_throwTime;
                        }
                    }

                    // The bomb spawns 9 pixels to the right of the body whatever the facing, aimed
                    // at the player's current position, and the idle animation resumes.
                    if (isShooting && spriteSoldier.IsAnimationComplete)
                    {
                        isShooting = false;

                        theScene.InsertGameObject(0, FindBullet(bombName, sp, body.Position + ConvertUnits.ToSimUnits(9, 0),
                        theScene.player.body.Position));

                        spriteSoldier.PlayAnimation(idleAnimation);

                    }
                }
            }
            else if (IsOnGround)
            {
                // The reload timer only counts down while it is above zero; SetObjectOnGround arms
                // it on a parachute landing, and after each shot it is set back to the full
                // period.
                if (!IsForezen && IsCanShoot && wait_fireReloadTime > 0)
                {
                    wait_fireReloadTime = Math.Max(0, wait_fireReloadTime - elapsed);
                    if (wait_fireReloadTime <= 0)
                    {
                        wait_fireReloadTime = MAX_wait_fireReloadTime;
                        Fire();
                    }
                }
            }
            else if (isfirstjump)
            {
                // Opening height reached: the chute is placed at the same type-specific offset as
                // in the constructor, then its body and joint are enabled.
                if (ConvertUnits.ToDisplayUnits(body.Position).Y >= openparachutePositionY)
                {
                    isfirstjump = false;

                    if (soldierno == 1)
                        bodyPara.Position = new Vector2(body.Position.X - ConvertUnits.ToSimUnits(4), body.Position.Y - ConvertUnits.ToSimUnits(22));
                    else
                        bodyPara.Position = new Vector2(body.Position.X, body.Position.Y - ConvertUnits.ToSimUnits(18));

                    bodyPara.Enabled = true;
                    joint_parasoldier.Enabled = true;
                    joint_parasoldier.CollideConnected = false;
                    hasparachute = true;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Facing is recomputed only on the ground or for air shooters; otherwise the last value
        /// stays, and RegenerateSoldier resets it to None.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (IsNasted || !IsActive)
                return;

            if (IsOnGround || IsCanShootOnAir)
            {
                if (theScene.player.body.Position.X < body.Position.X)
                    sp = SpriteEffects.FlipHorizontally;
                else
                    sp = SpriteEffects.None;
            }

            if (hasparachute)
            {
                spritePara.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(bodyPara.Position), SpriteEffects.None, 1f,
                    bodyPara.Rotation, originPara, color);
            }
            else
            {
                // A shot parachute's die animation plays once at its stored position and scale
                // 1.9, then is no longer drawn.
                if (isparachutehit)
                {
                    if (!spritePara.IsAnimationComplete)
                    {
                        spritePara.Draw(gameTime, spriteBatch, lastParaPosition, SpriteEffects.None,1.9f, 0, originDie, color);
                    }
                }
            }

            // A living soldier is drawn with the hit or frozen tint; the life bar uses the
            // animated container zoom as opacity.
            if (!IsDied)
            {
                spriteSoldier.Draw(gameTime, spriteBatch,
                    ConvertUnits.ToDisplayUnits(body.Position), sp, 1f, body.Rotation, origin, spriteColor);

                if (isShowLifeBar)
                {
                    spriteBatch.Draw(texture_lifebarback, lifebarBackBounds, Color.Wheat * sacontainer.Zoom);
                    spriteBatch.Draw(texture_lifebar, lifebarBounds, Color.Wheat * sacontainer.Zoom);
                }
            }
            else
            {
                // A dead soldier shows its death or explosion animation until it finishes, then
                // sets IsNasted, which makes Update and Draw return early from then on.
                if (!spriteSoldier.IsAnimationComplete)
                {
                    spriteSoldier.Draw(gameTime, spriteBatch,
                        ConvertUnits.ToDisplayUnits(body.Position) + pos_diesoldier, SpriteEffects.None, _zoom, 0, originDie, color);
                }
                else
                    IsNasted = true;
            }

            base.Draw(gameTime, spriteBatch);

        }

        /// <summary>
        /// Disables both bodies and the joint without removing them from the world, so
        /// RegenerateSoldier can enable the soldier body again.
        /// </summary>
        public override void Deactivate()
        {
            body.Enabled = false;

            if (bodyPara != null)
            {
                if (joint_parasoldier != null)
                    joint_parasoldier.Enabled = false;

                bodyPara.Enabled = false;
            }

            base.Deactivate();
        }

        /// <summary>
        /// Disposes the bullet pool and removes the joint from the world before the bodies it
        /// connects. It unhooks the scene collision handler from each body before removing and
        /// disposing it, then drops the life bar animations and container.
        /// </summary>
        public override void Dispose()
        {
            if (blts != null)
                for (int i = 0; i < blts.Count; i++)
                {
                    if (blts[i] != null)
                        blts[i].Dispose();
                }
            blts = null;

            if (joint_parasoldier != null)
                theWorld.RemoveJoint(joint_parasoldier);
            joint_parasoldier = null;

            if (body != null)
            {
                body.OnCollision -= theScene.OnCollision;
                theWorld.RemoveBody(body);
                body.Dispose();
            }
            body = null;

            if (bodyPara != null)
            {
                bodyPara.OnCollision -= theScene.OnCollision;

                theWorld.RemoveBody(bodyPara);
                bodyPara.Dispose();
            }
            bodyPara = null;

            if (sa_lifebarinvisible != null)
                sa_lifebarinvisible.OnAnimationComplete -= (s, e) =>
                {

                };

            if (sa_lifebarvisible != null)
                sa_lifebarvisible.OnAnimationComplete -= (s, e) =>
                {

                };

            sa_lifebarvisible = null;
            sa_lifebarinvisible = null;
            sacontainer = null;

            base.Dispose();
        }
    }
}
