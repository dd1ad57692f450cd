/*
 * Runs two scripted enemies. HelicTransport is a helicopter that flies to a random hover point
 * near the top of the screen and lowers ropes that grow over time. On a timer it spawns soldiers
 * under a random rope. When its hover time runs out it releases every roped soldier and climbs off
 * screen. Hits flash the sprite and fade a life bar in and out, and death either loops explosions
 * while it rises or plays a die animation in place. MissileLauncher flashes a sight over the
 * player's position at activation and, after four seconds, fires a rocket at that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine;
using Engine.Farseer;
using Engine.Sprite;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Scenes;
using Sprite.Enemies;

namespace Engine.Objects.Enemies
{
    /// <summary>
    /// Helicopter enemy. Its body stays disabled until ActivateHeli. Update moves it, hovers it,
    /// throws soldiers and ends the drop, while Draw renders ropes, sprite, life bar and death
    /// effects from the same state.
    /// </summary>
    public class HelicTransport : GameObject
    {
        private Animation idleAnimation;
        private Animation dieAnimation;

        
        /// <summary>
        /// Plays the idle animation while alive and the die animation after a non-heroic kill.
        /// </summary>
        private AnimationPlayer sprite;

        /// <summary>
        /// Both components come from the idle texture height, so the pivot sits at half that height
        /// on each axis.
        /// </summary>
        private Vector2 origin;
        private Vector2 originDie;

        private bool isShowLifeBar;

        /// <summary>
        /// Chooses the death style in Kill, Update and Draw. True gives looping explosions while
        /// the body rises. False disables the body and plays the die animation where it is.
        /// </summary>
        public bool IsHeroicDead = true;

        private Color color = Color.White;
        private float _zoom = 1.9f;
        public Body body { get; private set; }

        private AnimationPlayer spriteKill;
        private Vector2 pos_kill;

        /// <summary>
        /// Seconds the life bar stays fully shown after its fade-in ends. Set to 2.5 by the fade-in
        /// completion handler, and counted down in Update before the fade-out starts.
        /// </summary>
        private float wait_hitlifebar = 0;

        /// <summary>
        /// Its Zoom is used as the life bar's alpha multiplier in Draw. The two animations below
        /// move it between 0 and 0.7.
        /// </summary>
        AnimationObjectContainer sacontainer = new AnimationObjectContainer();
        ScreenAnimation sa_lifebarvisible = new ScreenAnimation();
        ScreenAnimation sa_lifebarinvisible = new ScreenAnimation();

        private Texture2D texture_lifebarback;
        /// <summary>
        /// Full-width backing bar, as wide as the idle texture is tall. Its top is the body's
        /// display Y minus origin.Y, plus posLifeBar.Y, minus half the texture height. For a 120 px
        /// texture that is y - 60 + 180 - 60 = y + 60.
        /// </summary>
        private Rectangle lifebarBackBounds { get { return new Rectangle((int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X), (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y) + (int)posLifeBar.Y - idleAnimation.Texture.Height / 2, (int)((idleAnimation.Texture.Height) * TotalLife / TotalLife), 6); } }
        private Texture2D texture_lifebar;
        /// <summary>
        /// Inner bar, inset one pixel on each side, with width scaled by Life over TotalLife. For a
        /// 120 px texture and Life 15 of 30 it is 120*15/30 - 1 = 59 px wide.
        /// </summary>
        private Rectangle lifebarBounds { get { return new Rectangle((int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X) + 1, (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y) + (int)posLifeBar.Y - idleAnimation.Texture.Height / 2 + 1, (int)((idleAnimation.Texture.Height) * Life / TotalLife) - 1, 4); } }
        private Vector2 posLifeBar = Vector2.Zero;

        private Texture2D rope;

        /// <summary>
        /// Horizontal display-pixel offsets of each rope from the body centre. Index i here matches
        /// acontainer[i] and saRope[i].
        /// </summary>
        private List<Vector2> ropePositions = new List<Vector2>();
        public bool IsCanThrow { get; set; }

        private List<ScreenAnimation> saRope = new List<ScreenAnimation>();
        /// <summary>
        /// Each container's Zoom holds the current length of its rope in pixels. Draw uses it as
        /// the rope height, and Throw passes it to the spawned soldier.
        /// </summary>
        private List<AnimationObjectContainer> acontainer = new List<AnimationObjectContainer>();

        /// <summary>
        /// Hover point in display pixels. Next's upper bound is exclusive, so X falls in 30..359
        /// and Y is always 40.
        /// </summary>
        private Vector2 targetPos;

        /// <summary>
        /// Counts down between soldier throws and is reset to MAX_wait_throwTime after each throw.
        /// </summary>
        private float wait_throwTime = 0;
        private float MAX_wait_throwTime = 0;

        /// <summary>
        /// Counts down the whole hover. When it reaches zero the drop ends and isdone is set.
        /// </summary>
        private float wait_dropTime = 0;
        private float MAX_wait_dropTime = 0;

        private Color spriteColor = Color.White;
        /// <summary>
        /// Remaining seconds of the red hit flash. wait_hitsteptime is the interval between colour
        /// toggles.
        /// </summary>
        private float wait_hittime;
        private float wait_hitsteptime = 0.5f;

        /// <summary>
        /// Set when the drop ends. Afterwards the helicopter only climbs, ropes are no longer
        /// drawn, and no more soldiers are thrown.
        /// </summary>
        private bool isdone;
        public float Damage { get; private set; }

        /// <summary>
        /// pRopeCnt selects one, two or three ropes. pTotalWait sets the hover duration and
        /// pAttackSpeed the seconds between throws.
        /// </summary>
        public HelicTransport(GameEngine pTheGame, World pWorld, WorldScene pScene, int pRopeCnt, float pTotalWait, float pAttackSpeed)
            : base(pTheGame, pWorld, pScene)
        {

            IsActive = false;
            targetPos = new Vector2(theScene.random.Next(30, 360), 40);
            MAX_wait_dropTime = pTotalWait;
            MAX_wait_throwTime = pAttackSpeed;

            if(pRopeCnt == 3)
            {
                // Three ropes spread across the fuselage, 35 px apart.
                ropePositions.Add(new Vector2(-30, 0));
                ropePositions.Add(new Vector2(5, 0));
                ropePositions.Add(new Vector2(40, 0));

                // Ropes start at zero length and grow through the zoom-out animations built below.
                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

                ScreenAnimation _sa = new ScreenAnimation();
                // EndPos.X is the final rope length, from 220 to 419 px. Speed is a random
                // 100..199.
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[0], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100,200), IsDone = false });
                saRope.Add(_sa);

                _sa = new ScreenAnimation();
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[1], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100, 200), IsDone = false });
                saRope.Add(_sa);

                _sa = new ScreenAnimation();
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[2], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100, 200), IsDone = false});
                saRope.Add(_sa);

            }
            else if (pRopeCnt == 2)
            {
                ropePositions.Add(new Vector2(-5, 0));
                ropePositions.Add(new Vector2(30, 0));

                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });
                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

                ScreenAnimation _sa = new ScreenAnimation();
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[0], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100, 200), IsDone = false });
                saRope.Add(_sa);

                _sa = new ScreenAnimation();
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[1], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100, 200), IsDone = false });
                saRope.Add(_sa);
            }
            else if (pRopeCnt == 1)
            {
                ropePositions.Add(new Vector2(0, 0));   

                acontainer.Add(new AnimationObjectContainer() { Zoom = 0.0f });

                ScreenAnimation _sa = new ScreenAnimation();
                _sa.Elements.Add(new AnimElement() { Elemement = acontainer[0], AnimationType = enumAnimType.atZoomOut, StartPos = Vector2.Zero, EndPos = new Vector2(theScene.random.Next(220, 420), 0), Speed = theScene.random.Next(100, 200), IsDone = false });
                saRope.Add(_sa);
            }

            texture_lifebarback = theGame.engineContent.FindTexureByID("lifebar_back");
            texture_lifebar = theGame.engineContent.FindTexureByID("lifebar_fr");

            rope = theGame.engineContent.FindTexureByID("rope");
            idleAnimation = pTheGame.engineContent.FindAnimationByID("plane_6_idle");
            dieAnimation = pTheGame.engineContent.FindAnimationByID("die");

            // With 30 life the kill reward in Hit is 30 * 8 = 240 coins.
            TotalLife = 30;
            Life = TotalLife;
            Damage = 2.5f;
            IsCanThrow = false;

            IsExplosive = false;
            IsHeroicDead = true;
            // Vertical offset added to the life bar's position in both bounds properties.
            posLifeBar = new Vector2(0, 180);

            var _aVertices = theGame.engineContent.FindVerticesById("plane_6_idle");
            // The physics shape comes from the vertex data stored under the same ID as the idle
            // animation, with density 1.
            body = PhysicHelper.CreateBodyFromVertices(pWorld, _aVertices.Vertics, 1.0f);
            body.BodyType = BodyType.Dynamic;
            // Fixed rotation plus ignored gravity lets Update drive the body purely through
            // LinearVelocity.
            body.FixedRotation = true;
            body.UserData = this;
            body.IgnoreGravity = true;
            // The body takes no part in the simulation until ActivateHeli enables it.
            body.Enabled = false;
            body.CollisionCategories = Category.Cat10;
            body.CollidesWith = Category.Cat1 | Category.Cat30 | Category.Cat31;
            // Spawns off screen at display (600, -2), so the first Update flies it in toward
            // targetPos.
            body.Position = ConvertUnits.ToSimUnits(new Vector2(600, -2));
            // Collisions are handed to the scene's handler. Dispose removes this subscription.
            body.OnCollision += pScene.OnCollision;

            sprite.PlayAnimation(idleAnimation);
            origin = new Vector2(idleAnimation.Texture.Height / 2f, idleAnimation.Texture.Height / 2f);
            // The die pivot uses 1.1 times the die texture height, halved, on both axes.
            originDie = new Vector2(dieAnimation.Texture.Height * 1.1f / 2, dieAnimation.Texture.Height * 1.1f / 2);

            if (IsCanThrow == true)
            {
                wait_throwTime = MAX_wait_throwTime;
            }

            // Life bar starts fully transparent.
            sacontainer.Zoom = 0;
            sa_lifebarvisible.Elements.Add(new AnimElement()
            {
                Elemement = sacontainer,
                AnimationType = enumAnimType.atZoomOut,
                StartPos = new Vector2(0, 0),
                EndPos = new Vector2(0.7f, 0),
                IsDone = false,
                Speed = 2f
            });

            // When the fade-in finishes, the bar is held visible for 2.5 s. Update then snaps Zoom
            // to 0.7 and starts the fade-out.
            sa_lifebarvisible.OnAnimationComplete += (s, e) =>
                {
                    wait_hitlifebar = 2.5f;
                    
                };
            sa_lifebarinvisible.Elements.Add(new AnimElement()
            {
                Elemement = sacontainer,
                AnimationType = enumAnimType.atZoomIn,
                StartPos = new Vector2(0.7f, 0),
                EndPos = new Vector2(0f, 0),
                IsDone = false,
                Speed = 1f
            });

            // After the fade-out the bar is no longer drawn, until the next Hit shows it again.
            sa_lifebarinvisible.OnAnimationComplete += (s, e) =>
                {
                    isShowLifeBar = false;
                };
        }

        /// <summary>
        /// Starts the helicopter. Update and Draw do nothing until IsActive is true.
        /// </summary>
        public void ActivateHeli()
        {
            IsActive = true;

            body.Enabled = true;

            theGame.PlaySound(theGame.engineContent.FindSoundById("snd_heli").SoundEffect);
        }

        /// <summary>
        /// Releases the rope on every living, active soldier in the scene that still holds one, not
        /// only soldiers this helicopter threw. It then sets up the chosen death style before
        /// calling the base Kill.
        /// </summary>
        public override void Kill()
        {
            for (int i = 0; i < theScene.gameObject.Length; i++)
            {
                if (theScene.gameObject[i] == null)
                    continue;

                if (theScene.gameObject[i] is Soldier && !(theScene.gameObject[i] as Soldier).IsNasted && !(theScene.gameObject[i] as Soldier).IsDied && (theScene.gameObject[i] as Soldier).IsHasRope == true)
                {
                    (theScene.gameObject[i] as Soldier).RemoveRope();
                }
            }

            IsDied = true;

            if (IsHeroicDead == true)
            {
                spriteKill.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));

                // First explosion spot is random around the body: X in [x-50, x+10) and Y in
                // [y-50, y) display pixels.
                pos_kill = new Vector2(theScene.random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.X) + 10),
                                             theScene.random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.Y)));
            }
            else
            {
                body.Enabled = false;
                sprite.PlayAnimation(dieAnimation);
            }

            base.Kill();
        }

        /// <summary>
        /// Each hit restarts the life bar. Any fade-out is stopped and the fade-in is reset, so
        /// repeated hits keep the bar visible.
        /// </summary>
        public override void Hit(float pDamage)
        {
            Life -= pDamage;
            isShowLifeBar = true;
            sa_lifebarinvisible.Stop();
            sa_lifebarvisible.Reset();
            if (Life <= 0)
            {
                // Kill runs before the reward so the ropes are released first. The coin text
                // spawns at the body position, which is still valid because only the non-heroic
                // path disables the body.
                Kill();

                theScene.AddCoins(Convert.ToInt32(TotalLife * 8));
                theScene.AddGameObject(theScene.FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(body.Position), Convert.ToInt32(TotalLife * 8).ToString()));
            }
            else
            {
                // Flash for 0.3 s, toggling every 0.06 s, which is about five colour switches.
                wait_hittime = 0.3f;
                wait_hitsteptime = 0.06f;
            }
            base.Hit(pDamage);
        }

        /// <summary>
        /// Touching the ground counts as a kill.
        /// </summary>
        public override void SetObjectOnGround()
        {
            Kill();
            base.SetObjectOnGround();
        }

        /// <summary>
        /// Picks a rope at random. The new soldier is placed at that rope's X minus 16 px and at Y
        /// 0, and is given the rope's current length truncated to an int.
        /// </summary>
        private void Throw()
        {
            int _index = theScene.random.Next(0, ropePositions.Count);

            theScene.AddGameObject(theScene.FinsAvailableSoldierObject(1, 22, false, true, new Vector2(Convert.ToInt32(ConvertUnits.ToDisplayUnits(body.Position.X) + ropePositions[_index].X) - 16, 0), (int)acontainer[_index].Zoom));

        }

        /// <summary>
        /// Every branch below runs only after ActivateHeli and stops for good once IsNasted is set.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (IsNasted)
                return;

            if (IsActive == false)
                return;

            if (IsDied == true)
            {
                if (IsHeroicDead == true)
                {
                    // Upward speed is the frame's milliseconds times 2 in display units. At 16.7
                    // ms per frame that is about 33 px per second, so the climb rate follows the
                    // frame time.
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0, (float)gameTime.ElapsedGameTime.TotalMilliseconds * 2.0f * -1));

                    // When an explosion finishes it is restarted at a new random spot, with Y up
                    // to 60 px above the body, so explosions repeat while the wreck rises.
                    if (spriteKill.IsAnimationComplete == true)
                    {
                        pos_kill = new Vector2(theScene.random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.X) + 10),
                                                 theScene.random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y) - 60, (int)ConvertUnits.ToDisplayUnits(body.Position.Y)));

                        spriteKill.IsAnimationComplete = false;
                        spriteKill.FrameIndex = 0;
                    }
                    // Once the body is above display Y -102 it is off screen and the object is
                    // finished.
                    if (ConvertUnits.ToDisplayUnits(body.Position).Y < -102)
                        IsNasted = true;
                }
            }
            else
            {
                float _elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (isdone == true)
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0, (float)gameTime.ElapsedGameTime.TotalMilliseconds * 2.0f * -1));
                    if (ConvertUnits.ToDisplayUnits(body.Position).Y < -102)
                        IsNasted = true;
                }
                else
                {
                    // Both life bar animations are advanced only while still running. Hit and the
                    // hold timer restart them through Stop and Reset.
                    if (sa_lifebarvisible.IsAnimationComplete == false)
                    {
                        sa_lifebarvisible.Update(gameTime);
                    }
                    if (sa_lifebarinvisible.IsAnimationComplete == false)
                    {
                        sa_lifebarinvisible.Update(gameTime);
                    }
                    // Hold timer. When it expires Zoom is set to 0.7 so the fade-out always starts
                    // from full opacity.
                    if (wait_hitlifebar > 0)
                    {
                        wait_hitlifebar = Math.Max(0, wait_hitlifebar - _elapsedTime);

                        if (wait_hitlifebar <= 0)
                        {
                            wait_hitlifebar = 0;
                            sacontainer.Zoom = 0.7f;
                            sa_lifebarinvisible.Reset();
                        }
                    }

                    if (wait_hittime > 0)
                    {
                        wait_hittime = Math.Max(0, wait_hittime - _elapsedTime);
                        wait_hitsteptime = Math.Max(0, wait_hitsteptime - _elapsedTime);

                        // Alternates between white and tomato every 0.06 s until wait_hittime runs
                        // out, then ends on white.
                        if (wait_hitsteptime <= 0)
                        {
                            wait_hitsteptime = 0.06f;
                            if (spriteColor == Color.White)
                            {
                                spriteColor = Color.Tomato;
                            }
                            else
                            {
                                spriteColor = Color.White;
                            }
                        }

                        if (wait_hittime <= 0)
                        {
                            wait_hittime = 0;
                            wait_hitsteptime = 0;
                            spriteColor = Color.White;
                        }
                    }

                    // Within 50 px of the target counts as arrived. The helicopter stops, and the
                    // ropes keep growing until their animations complete.
                    if (Vector2.Distance(targetPos, ConvertUnits.ToDisplayUnits(body.Position)) < 50)
                    {
                        body.LinearVelocity = new Vector2(0, 0);

                        for (int i = 0; i < saRope.Count; i++)
                        {
                            if (saRope[i].IsAnimationComplete == false)
                                saRope[i].Update(gameTime);
                        }

                        // wait_dropTime is zero only before the first arrival, so both timers
                        // start once. After the drop ends, isdone keeps this branch from running
                        // again.
                        if (wait_dropTime == 0)
                        {
                            wait_dropTime = MAX_wait_dropTime;
                            wait_throwTime = MAX_wait_throwTime;
                        }
                    }
                    else
                    {
                        // Flies toward the target at 5 display units per frame millisecond, about
                        // 83 px per second at 16.7 ms. This speed also depends on frame time.
                        var _heroVelocity = targetPos - ConvertUnits.ToDisplayUnits(body.Position);
                        _heroVelocity.Normalize();
                        body.LinearVelocity = ConvertUnits.ToSimUnits(_heroVelocity * (5f * (float)gameTime.ElapsedGameTime.TotalMilliseconds));
                    }

                    if (wait_dropTime > 0)
                    {
                        wait_dropTime = Math.Max(0, wait_dropTime - _elapsedTime);

                        if (wait_dropTime <= 0)
                        {
                            // Ending the drop releases every roped soldier in the scene, using the
                            // same scan as Kill.
                            isdone = true;

                            for (int i = 0; i < theScene.gameObject.Length; i++)
                            {
                                if (theScene.gameObject[i] == null)
                                    continue;

                                if (theScene.gameObject[i] is Soldier && !(theScene.gameObject[i] as Soldier).IsNasted && !(theScene.gameObject[i] as Soldier).IsDied && (theScene.gameObject[i] as Soldier).IsHasRope == true)
                                {
                                    (theScene.gameObject[i] as Soldier).RemoveRope();
                                }
                            }
                        }
                        else
                        {
                            // Throws happen only while the hover timer is still running. The first
                            // soldier appears MAX_wait_throwTime seconds after arrival.
                            if (wait_throwTime > 0)
                            {
                                wait_throwTime = Math.Max(0, wait_throwTime - _elapsedTime);

                                if (wait_throwTime <= 0)
                                {
                                    Throw();
                                    wait_throwTime = MAX_wait_throwTime;
                                }
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Drawing follows the same states as Update: alive and dropping, alive and leaving, heroic
        /// death, or plain death.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (IsNasted)
                return;

            if (IsActive == false)
                return;
            
            if (IsDied == false)
            {
                if (isdone == false)
                {
                    for (int i = 0; i < ropePositions.Count; i++)
                    {
                        // Each rope is a 4 px wide strip starting at screen Y 5. Its height is the
                        // rope's current length, and it is drawn only until the drop ends.
                        spriteBatch.Draw(rope, new Rectangle(Convert.ToInt32(ConvertUnits.ToDisplayUnits(body.Position.X) + ropePositions[i].X), 5, 4, (int)acontainer[i].Zoom), null, Microsoft.Xna.Framework.Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    }
                }

                // The sprite is drawn 40 px below the physics body's position, tinted by the hit
                // flash colour.
                sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position) + new Vector2(0, 40), SpriteEffects.None, 1.0f, body.Rotation, origin, spriteColor);
                if (isShowLifeBar == true)
                {
                    // Multiplying the colour by Zoom fades both bars together.
                    spriteBatch.Draw(texture_lifebarback, lifebarBackBounds, Color.Wheat * sacontainer.Zoom);
                    spriteBatch.Draw(texture_lifebar, lifebarBounds, Color.Wheat * sacontainer.Zoom);
                }
            }
            else
            {
                if (IsHeroicDead == true)
                {
                    sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position) + new Vector2(0, 40), SpriteEffects.None, 1.0f, body.Rotation, origin,spriteColor);
                    // The explosion is drawn at 0.6 scale with a zero origin, so pos_kill is its
                    // top-left corner.
                    spriteKill.Draw(gameTime, spriteBatch, pos_kill, SpriteEffects.None, 0.6f, 0, Vector2.Zero, Color.White);
                }
                else
                {
                    // The die animation plays once at the 1.9 zoom. When it completes, IsNasted
                    // ends the object.
                    if (sprite.IsAnimationComplete == false)
                        sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position) + new Vector2(0, 40), SpriteEffects.None, _zoom, 0, originDie, color);
                    else
                        IsNasted = true;
                }
            }
            
            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// Clears UserData and disables the body so it stops colliding. IsDied is set after the
        /// base call.
        /// </summary>
        public override void Deactivate()
        {
            IsActive = false;
            body.UserData = null;
            body.Enabled = false;
            base.Deactivate();
            IsDied = true;
        }

        /// <summary>
        /// Detaches the body from the scene collision handler and the physics world before
        /// disposing it, then drops the life bar animation objects.
        /// </summary>
        public override void Dispose()
        {
            if (body != null)
            {
                body.OnCollision -= theScene.OnCollision;
                theWorld.RemoveBody(body);
                body.Dispose();
                body = null;
            }

            if (sa_lifebarinvisible != null)
            {
                sa_lifebarinvisible.OnAnimationComplete -= (s, e) =>
                {
                    
                };
            }
            if (sa_lifebarvisible != null)
            {
                sa_lifebarvisible.OnAnimationComplete -= (s, e) =>
                {

                };
            }
            sa_lifebarvisible = null;
            sa_lifebarinvisible = null;
            sacontainer = null;
            base.Dispose();
        }
    }

    /// <summary>
    /// One-shot rocket strike. It shows a flashing sight at a fixed point, then launches a single
    /// EnemyBullet at it and finishes.
    /// </summary>
    public class MissileLauncher : GameObject
    {
        private Vector2 origin;

        private Texture2D texture_cursor;

        private Color spriteColor = Color.White;
        /// <summary>
        /// Warning time in seconds before the rocket launches. It also bounds how long the sight
        /// flashes.
        /// </summary>
        private float wait_hittime = 4;
        private float wait_hitsteptime = 0.5f;
        private EnemyBullet bullet;

        public MissileLauncher(GameEngine pTheGame, World pWorld, WorldScene pScene)
            : base(pTheGame, pWorld, pScene)
        {
            texture_cursor = pTheGame.engineContent.FindTexureByID("sight");
                origin = new Vector2(texture_cursor.Width / 2f, texture_cursor.Height / 2f);

                // The rocket is created once here and is inserted into the scene only when the
                // warning ends.
                bullet = new EnemyBullet(theGame, theWorld, theScene, "erocket", 60,true,true,false,false);

            IsActive = false;
            IsDied = false;
            
        }
        /// <summary>
        /// Fixes the target at the player's display position at activation. Later player movement
        /// does not change it.
        /// </summary>
        public void ActivateMissile()
        {

            IsActive = true;
            IsDied = false;
            Position = ConvertUnits.ToDisplayUnits(theScene.player.body.Position);
        }

        public override void Update(GameTime gameTime)
        {
            if (IsActive == false)
                return;

            
                float _elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (wait_hittime > 0)
                {
                    wait_hittime = Math.Max(0, wait_hittime - _elapsedTime);
                    wait_hitsteptime = Math.Max(0, wait_hitsteptime - _elapsedTime);

                    // Toggles the sight between tomato and white every 0.06 s.
                    if (wait_hitsteptime <= 0 )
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

                    if (wait_hittime <= 0)
                    {
                        wait_hittime = 0;
                        wait_hitsteptime = 0;
                        spriteColor = Color.White;
                        // Launches from the opposite side of the screen. A target at X 240 or
                        // beyond gets a rocket from X 10, otherwise from X 490, always at Y -128
                        // above the top.
                        var _pos = new Vector2(490, -128);
                        if (Position.X >= 240)
                            _pos = new Vector2(10, -128);

                        // Aims 40 px below the sight, matching the vertical offset the helicopter
                        // uses when drawing its sprite.
                        bullet.ActivateBullet(SpriteEffects.None, ConvertUnits.ToSimUnits(_pos), ConvertUnits.ToSimUnits(Position + new Vector2(0, 40)));
                        // Inserted at index 0 of the scene's objects rather than appended.
                        theScene.InsertGameObject(0, bullet);

                        // Stopping first restarts the rocket sound if it is already playing.
                        theGame.StopSound(theScene.snd_rocket);
                        theGame.PlaySound(theScene.snd_rocket,1f);

                        // Both flags end the launcher after the single shot, and wait_hittime
                        // stays at zero so this block never runs again.
                        IsNasted = true;

                        IsDied = true;
                    }
                }
       
                base.Update(gameTime);
        }

        public override void Deactivate()
        {
            IsActive = false;

            base.Deactivate();

            IsDied = true;
        }

      

        /// <summary>
        /// Disposes the rocket as well, whether or not it was ever launched.
        /// </summary>
        public override void Dispose()
        {
            if (bullet != null)
            {
                bullet.Dispose();
            }
            bullet = null;
            base.Dispose();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (IsActive == false)
                return;
            
                // The sight is drawn centred on the target, tinted by the flash colour.
                spriteBatch.Draw(texture_cursor, Position, null, spriteColor, 0f, origin, 1f, SpriteEffects.None, 0f);
            

            base.Draw(gameTime, spriteBatch);
        }
    }
}
