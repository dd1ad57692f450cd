/*
 * Models an allied jeep as three physics bodies: a chassis that cannot rotate and two wheels
 * joined to it by revolute joints. It rolls right across the scene, crushes soldiers beneath it,
 * fires its turret and launches rockets on a timer. Update drives the rear wheel, runs the
 * hit-flash and life-bar timers, and retires the jeep once it passes x 560 in display units. Hit
 * lowers Life and either kills the jeep or starts a red flash. Draw renders the jeep or, after
 * death, the explosion. Kill, the off-screen exit and Dispose each clear the scene's IsJeepActive
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Engine;
using Engine.Farseer;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Exterminator;
using Engine.Objects.Enemies;
using Engine.Sprite;
using FarseerPhysics;

namespace Engine.Objects.Player
{
    public class ItemJeep : GameObject
    {
        private Texture2D texture_jeep;
        private Texture2D texture_wheel;

  
        private Animation dieAnimation;
        private SpriteEffects sp;
        private Vector2 origin;
        private Vector2 originw;
        private Vector2 originDie;

        private AnimationPlayer spriteKill;

        public Body body { get; set; }
        public Body wheel1;
        public Body wheel2;

        private Texture2D texture_lifebarback;
        private Texture2D texture_lifebar;

        /// <summary>
        /// Countdowns in seconds, all reduced by elapsed game time in Update: wait_hittime is how
        /// long the red flash lasts, and wait_hitsteptime is the gap between colour toggles.
        /// wait_hitlifebar is how long the bar stays fully shown before fading. wait_rockettime
        /// counts down to the next rocket, first after 2 seconds and then every 3.
        /// </summary>
        private float wait_hittime = 0;
        private Color spriteColor = Color.White;
        private float wait_hitsteptime = 0.5f;
        private float wait_hitlifebar = 0;
        private float wait_rockettime = 2;

        /// <summary>
        /// Sits 24 pixels above the top-left corner of the jeep sprite, which stays unrotated
        /// because the chassis has fixed rotation.
        /// </summary>
        private Rectangle lifebarBackBounds
        {
            get
            {
                int x = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
                int y = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
                // The width (48 * TotalLife) / TotalLife comes out as 48 whenever TotalLife is
                // nonzero, so the backing bar is always 48 by 6 pixels.
                return new Rectangle(x, y - 24, (int)((48f * TotalLife) / TotalLife), 6);
            }
        }
        private Rectangle lifebarBounds
        {
            get
            {
                int x = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
                int y = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
                // The fill is inset one pixel inside the backing and scales with remaining life.
                // With TotalLife 30 and Life 15, the width is 48 * 15 / 30 - 1 = 23 pixels.
                return new Rectangle(x + 1, y - 24 + 1, (int)((48f * Life) / TotalLife) - 1, 4); //48x4
            }
        }
        private bool isShowLifeBar = false;
        /// <summary>
        /// Zoom on this container is animated between 0 and 0.7, and Draw uses it as the alpha
        /// multiplier for the life bar colour.
        /// </summary>
        private AnimationObjectContainer sacontainer = new AnimationObjectContainer();
        private ScreenAnimation sa_lifebarvisible = new ScreenAnimation();
        private ScreenAnimation sa_lifebarinvisible = new ScreenAnimation();

        public JeepTurret turret1;

        public ItemJeep(GameEngine pTheGame, World pWorld, Scenes.WorldScene pScene, Vector2 pPosition)
            : base(pTheGame, pWorld, pScene)
        {
            texture_lifebarback = theGame.engineContent.FindTexureByID("lifebar_back");
            texture_lifebar = theGame.engineContent.FindTexureByID("lifebar_fr");

            texture_jeep = theGame.engineContent.FindTexureByID("jeep");
            texture_wheel = theGame.engineContent.FindTexureByID("jwheel");

            TotalLife = 30;
            Life = TotalLife;
            Position = pPosition;

            // Origins at the texture centres make each sprite draw centred on its body's physics
            // position.
            origin = new Vector2(texture_jeep.Width / 2f, texture_jeep.Height / 2f);
            originw = new Vector2(texture_wheel.Width / 2f, texture_wheel.Height / 2f);

            VerticiesContentClass vertices = theGame.engineContent.FindVerticesById("jeep");
            // The chassis and both wheels use the same "jeep" and "jwheel" vertex shapes and share
            // collision category Cat2.
            body = PhysicHelper.CreateBodyFromVertices(pWorld, vertices.Vertics, 1);
            body.BodyType = BodyType.Dynamic;
            body.Restitution = 0.2f;
            body.Friction = 0.5f;
            body.FixedRotation = true;
            body.CollisionCategories = Category.Cat2;
            body.Position = ConvertUnits.ToSimUnits(pPosition);
            body.IgnoreCCDWith = Category.Cat2;

            vertices = theGame.engineContent.FindVerticesById("jwheel");
            wheel1 = PhysicHelper.CreateBodyFromVertices(pWorld, vertices.Vertics, 1);
            wheel1.BodyType = BodyType.Dynamic;
            wheel1.Restitution = 0.2f;
            wheel1.Friction = 0.5f;
            // Wheel offsets are given in display pixels relative to the spawn point, 36 left and
            // 39 right, both 14 down, and then converted to simulation units.
            wheel1.Position = ConvertUnits.ToSimUnits(new Vector2(pPosition.X - 36, pPosition.Y + 14));
            wheel1.CollisionCategories = Category.Cat2;

            wheel2 = PhysicHelper.CreateBodyFromVertices(pWorld, vertices.Vertics, 1);
            wheel2.BodyType = BodyType.Dynamic;
            wheel2.Restitution = 0.2f;
            wheel2.Friction = 0.5f;
            wheel2.Position = ConvertUnits.ToSimUnits(new Vector2(pPosition.X + 39, pPosition.Y + 14));
            wheel2.CollisionCategories = Category.Cat2;

            // Each of the three bodies points back to this object, so a collision handler reaches
            // the jeep from whichever part was touched.
            body.UserData = this;
            wheel1.UserData = this;
            wheel2.UserData = this;

            // Each joint pins a wheel to the chassis so the wheels turn freely while moving with
            // it.
            JointFactory.CreateRevoluteJoint(theScene.world, body, wheel1, Vector2.Zero);
            JointFactory.CreateRevoluteJoint(theScene.world, body, wheel2, Vector2.Zero);

            // The jeep ignores every part of the player's vehicle and floor segments 0 and 2. The
            // player and at least three floor bodies must therefore exist before a jeep is built.
            body.IgnoreCollisionWith(theScene.player.body);
            body.IgnoreCollisionWith(theScene.player.wheel1);
            body.IgnoreCollisionWith(theScene.player.wheel2);
            body.IgnoreCollisionWith(theScene.player.wheel3);
            wheel1.IgnoreCollisionWith(theScene.player.body);
            wheel1.IgnoreCollisionWith(theScene.player.wheel1);
            wheel1.IgnoreCollisionWith(theScene.player.wheel2);
            wheel1.IgnoreCollisionWith(theScene.player.wheel3);
            wheel2.IgnoreCollisionWith(theScene.player.body);
            wheel2.IgnoreCollisionWith(theScene.player.wheel1);
            wheel2.IgnoreCollisionWith(theScene.player.wheel2);
            wheel2.IgnoreCollisionWith(theScene.player.wheel3);
            body.IgnoreCollisionWith( theScene._bodyFloor[0]);
            body.IgnoreCollisionWith( theScene._bodyFloor[2]);
            wheel1.IgnoreCollisionWith( theScene._bodyFloor[0]);
            wheel1.IgnoreCollisionWith( theScene._bodyFloor[2]);
            wheel2.IgnoreCollisionWith( theScene._bodyFloor[0]);
            wheel2.IgnoreCollisionWith( theScene._bodyFloor[2]);

            // Die animation
            dieAnimation = pTheGame.engineContent.FindAnimationByID("bombexplosion");
            // The explosion is only queued here; Draw shows it once the jeep has died.
            spriteKill.PlayAnimation(dieAnimation);
            originDie = new Vector2((dieAnimation.Texture.Height * 1.1f) / 2, (dieAnimation.Texture.Height * 1.1f) / 2);

            sacontainer.Zoom = 0;
            // Fade-in raises Zoom from 0 to 0.7 at speed 2. When it finishes, the bar is held for
            // 2.5 seconds through wait_hitlifebar before Update starts the fade-out.
            sa_lifebarvisible.Elements.Add(new AnimElement() { Elemement = sacontainer, AnimationType = enumAnimType.atZoomOut, StartPos = new Vector2(0, 0), EndPos = new Vector2(0.7f, 0f), IsDone = false, Speed = 2 });
            sa_lifebarvisible.OnAnimationComplete += (object s, EventArgs e) =>
            {
                wait_hitlifebar = 2.5f;
            };

            // Fade-out lowers Zoom from 0.7 to 0 at half the fade-in speed, and hides the bar only
            // when it completes.
            sa_lifebarinvisible.Elements.Add(new AnimElement() { Elemement = sacontainer, AnimationType = enumAnimType.atZoomIn, StartPos = new Vector2(0.7f, 0), EndPos = new Vector2(0f, 0f), IsDone = false, Speed = 1 });
            sa_lifebarinvisible.OnAnimationComplete += (object s, EventArgs e) =>
            {
                isShowLifeBar = false;
            };

            // The turret is given this jeep as its owner, and Update and Draw forward to it each
            // frame.
            turret1 = new JeepTurret(theGame, theScene.world, theScene, this, 0);
        }

      

        /// <summary>
        /// Every hit stops any fade-out and restarts the fade-in, so repeated hits keep the bar on
        /// screen. A surviving hit starts a 0.3 second flash that toggles colour every 0.06
        /// seconds, about five toggles, ending on White. base.Hit runs after Kill as well.
        /// </summary>
        public override void Hit(float pDamage)
        {
            Life = Life - pDamage;
            isShowLifeBar = true;
            sa_lifebarinvisible.Stop();
            sa_lifebarvisible.Reset();
            if (Life <= 0)
            {
                Kill();
            }
            else
            {
                wait_hittime = 0.3f;
                wait_hitsteptime = 0.06f;
            }
            base.Hit(pDamage);
        }

        /// <summary>
        /// Only the chassis is disabled here; the explosion itself is handled by Draw once IsDied
        /// is set.
        /// </summary>
        public override void Kill()
        {
            theScene.IsJeepActive = false;
            body.Enabled = false;
            base.Kill();
        }

        /// <summary>
        /// Crushes soldiers under the jeep. The strip is as wide as the jeep texture, centred on
        /// the chassis x, and spans fixed y 570 to 612 whatever the jeep's height. With the chassis
        /// at x 300 and a 100 pixel texture, it covers x 250 to 350. Any living soldier whose
        /// sprite box overlaps it takes 1000 damage.
        /// </summary>
        private void CheckGroundArea()
        {
            Vector2 pb = ConvertUnits.ToDisplayUnits(body.Position);
            Rectangle r1 = new Rectangle((int)pb.X-(texture_jeep.Width/2), 570, texture_jeep.Width, 42);
            for (int i = 0; i < theScene.gameObject.Length; i++)
            {
                // Objects that are null, IsNasted or already dead are skipped, so each soldier is
                // crushed at most until it dies.
                if (theScene.gameObject[i] != null && !theScene.gameObject[i].IsNasted && !theScene.gameObject[i].IsDied)
                {
                    if (theScene.gameObject[i] is Soldier)
                    {
                        Soldier s = theScene.gameObject[i] as Soldier;
                        Vector2 soldierpos = ConvertUnits.ToDisplayUnits(s.body.Position);
                        Rectangle r2 = new Rectangle(Convert.ToInt32(soldierpos.X - s.origin.X), Convert.ToInt32(soldierpos.Y - s.origin.Y), Convert.ToInt32(s.origin.X * 2), Convert.ToInt32(s.origin.Y * 2));
                        if (r1.Intersects(r2))
                        {
                            s.Hit(1000);
                        }
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (IsNasted ||!IsActive || IsDied) return;

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Only wheel1 is driven, held at 1 simulation unit per second to the right. The
            // chassis vertical velocity is copied so gravity still acts, and wheel2 just rolls
            // along through the joints.
            wheel1.LinearVelocity = new Vector2(1, body.LinearVelocity.Y);
            // Each fade animation advances only while it is still running.
            if (!sa_lifebarvisible.IsAnimationComplete) sa_lifebarvisible.Update(gameTime);
            if (!sa_lifebarinvisible.IsAnimationComplete) sa_lifebarinvisible.Update(gameTime);
            if (wait_hitlifebar > 0)
            {
                wait_hitlifebar = Math.Max(0f, wait_hitlifebar - elapsed);
                // When the hold ends, Zoom is forced to 0.7 so the fade-out always starts from
                // full visibility.
                if (wait_hitlifebar <= 0)
                {
                    wait_hitlifebar = 0;
                    sacontainer.Zoom = .7f;
                    sa_lifebarinvisible.Reset();
                }
            }

            if (wait_hittime > 0)
            {
                wait_hittime = Math.Max(0f, wait_hittime - elapsed);
                wait_hitsteptime = Math.Max(0f, wait_hitsteptime - elapsed);
                if (wait_hitsteptime <= 0)
                {
                    wait_hitsteptime = 0.06f;

                    if (spriteColor != Color.Tomato)
                    {
                        spriteColor = Color.Tomato;
                    }
                    else
                    {
                        spriteColor = Color.White;
                    }
                }
                // At the end of the flash the colour is reset to White, even if the last toggle
                // left it Tomato.
                if (wait_hittime <= 0)
                {
                    wait_hittime = 0;
                    wait_hitsteptime = 0;
                    spriteColor = Color.White;
                }
            }
            Vector2 b = ConvertUnits.ToDisplayUnits(body.Position);
            // Past x 560 the jeep is marked IsNasted and leaves without an explosion. Crushing,
            // turret fire and rockets are skipped on that frame and, through the early return, on
            // every frame after.
            if (b.X > 560)
            {
                theScene.IsJeepActive = false;
                IsNasted = true;
                return;
            }

            CheckGroundArea();
            turret1.Update(gameTime);
            // Fire is called on every update that reaches this point.
            turret1.Fire();

            if (wait_rockettime > 0)
            {
                wait_rockettime = Math.Max(0f, wait_rockettime - elapsed);
                // The timer resets to 3 even when no target is found, so the jeep waits a full
                // interval before trying again. A rocket starts at the chassis position with
                // damage 1.5.
                if (wait_rockettime <= 0)
                {
                    wait_rockettime = 3;
                    GameObject go = ItemRocket.GetTargetObject(theScene);
                    if (go != null)
                    {
                        ItemRocket r = new ItemRocket(theGame, theScene.world, theScene, go);
                        r.damage = 1.5f;
                        r.Body.Position = this.body.Position;
                        theScene.AddGameObject(r);
                    }
                }
            }
        }

        /// <summary>
        /// Dispose runs before the base deactivation, so the bodies and turret are released first.
        /// </summary>
        public override void Deactivate()
        {
            Dispose();
            base.Deactivate();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!IsNasted)
            {
                if (!IsDied)
                {
                    #region draw object

                    // The chassis and both wheels are tinted with spriteColor, so the hit flash
                    // covers the whole jeep.
                    spriteBatch.Draw(texture_jeep, ConvertUnits.ToDisplayUnits(body.Position), null, spriteColor, body.Rotation, origin, 1.0f, SpriteEffects.None, 0);
                    spriteBatch.Draw(texture_wheel, ConvertUnits.ToDisplayUnits(wheel1.Position), null, spriteColor, wheel1.Rotation, originw, 1.0f, SpriteEffects.None, 0);
                    spriteBatch.Draw(texture_wheel, ConvertUnits.ToDisplayUnits(wheel2.Position), null, spriteColor, wheel2.Rotation, originw, 1.0f, SpriteEffects.None, 0);

                    turret1.Draw(gameTime, spriteBatch);
                    if(isShowLifeBar)
                    {
                        // Both bar textures are multiplied by Zoom, so the bar fades with the
                        // animations rather than switching on and off.
                        spriteBatch.Draw(texture_lifebarback, lifebarBackBounds,  Color.Wheat*sacontainer.Zoom);
                        spriteBatch.Draw(texture_lifebar, lifebarBounds,   Color.Wheat*sacontainer.Zoom);

                    }
                    #endregion
                }
                else
                {
                    #region Die animation

                    // The explosion is drawn at the chassis position at scale 1.1. Once it
                    // completes, IsNasted is set, and this object then neither draws nor updates.
                    spriteKill.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 1.1f, 0, originDie, Color.White);
                    if (spriteKill.IsAnimationComplete)
                    {
                        IsNasted = true;
                    }

                    #endregion
                }
            }
        }


        /// <summary>
        /// Releases the turret, the chassis and both wheels, nulling each field so a repeated call
        /// skips what is already gone. The chassis is removed through World.RemoveBody, while the
        /// wheels are taken straight out of the world's body list.
        /// </summary>
        public override void Dispose()
        {

            theScene.IsJeepActive = false;

            if (turret1 != null)
                turret1.Dispose();

            turret1 = null;

            if (body != null)
            {
                body.OnCollision -= new OnCollisionEventHandler(theScene.OnCollision);
                theWorld.RemoveBody(body);
                body.Dispose();
            }
            body = null;

            if (wheel1 != null)
            {
                theScene.world.BodyList.Remove(wheel1);
                wheel1.Dispose();
                wheel1 = null;
            }
            if (wheel2 != null)
            {
                theScene.world.BodyList.Remove(wheel2);
                wheel2.Dispose();
                wheel2 = null;
            }
            if (sa_lifebarinvisible != null)
            {
                sa_lifebarinvisible.OnAnimationComplete -= new EventHandler((object s, EventArgs e) => { });
            }
            if (sa_lifebarvisible != null)
            {
                sa_lifebarvisible.OnAnimationComplete -= new EventHandler((object s, EventArgs e) => { });
            }
            sa_lifebarvisible = null;
            sa_lifebarinvisible = null;
            sacontainer = null;
            base.Dispose();
        }

    }
}
