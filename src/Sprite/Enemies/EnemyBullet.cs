/*
 * Implements a reusable enemy projectile backed by a Farseer body. The constructor builds a
 * disabled body, a particle trail and an impact sound from the texture id; ActivateBullet places,
 * resets and enables it; and Update moves it in one of three ways. Plain bullets get a constant
 * velocity each frame, tracers and throwables steer toward a target point, and timed bombs start a
 * fuse on ground contact. The collision callbacks either mark the object IsNasted at once or set
 * iscollisioned, after which Draw plays an explosion animation and marks IsNasted when it ends.
 * Deactivate and Dispose disable or release the body.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Engine;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;  
using FarseerPhysics.Dynamics;
using ParticleSystem;
using FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Engine.Sprite;
using Sprite.Enemies;
using Sprite;


namespace Sprite.Enemies
{
    public class EnemyBullet:Engine.Objects.GameObject
    {
        Body body;
        Texture2D texture_bullet;
        SimpleParticleEngine particles;
        Vector2 origin;
        /// <summary>
        /// Origin for drawing the explosion animation; each time an animation starts, both
        /// coordinates are set to half of its texture height.
        /// </summary>
        Vector2 originbomb;
        Engine.Sprite.Animation animationGranade;
        float speed = 250.0f;
        public float Damage { get; private set; }
        SpriteEffects sp;
        bool istracer;
        Vector2 currentPos;
        Vector2 targetPos;
        /// <summary>
        /// Scale of the explosion drawing, chosen from Damage when the projectile lands.
        /// </summary>
        float _zoombomb = 0.6f;
        /// <summary>
        /// Display-unit offset added to the body position when the explosion is drawn.
        /// </summary>
        Vector2 pos_bomb = Vector2.Zero;
        public bool IsTimedBomb;
        public bool IsThrowable;
        AnimationPlayer sprite;
        string bulletTextureName = "";
        float rocketSpeed = 200.0f;
        /// <summary>
        /// Once true, Update stops moving the projectile and Draw switches from the bullet texture
        /// to the explosion animation.
        /// </summary>
        bool iscollisioned = false;
        /// <summary>
        /// Countdown in seconds for the initial launch phase of tracers and throwables; it is 0.5
        /// for throwables and 0.2 for tracers.
        /// </summary>
        float wait_tracershot = 0.0f;
        /// <summary>
        /// Fuse countdown for timed bombs, armed by SetObjectOnGround and run down in Update.
        /// </summary>
        float wait_timedbomb = 0.0f;
        /// <summary>
        /// Construction-time copy of IsExplosive, which ActivateBullet writes back so every reuse
        /// starts with the same explosive setting.
        /// </summary>
        bool isexplosive = false;
        public string TextureName;
        public SoundEffectInstance snd_onground;
      
   
        /// <summary>
        /// pTexture keys the bullet texture, the collision vertices and the rocket speed; pIsBomb
        /// makes the projectile explosive. The body is left disabled and IsActive false until
        /// ActivateBullet is called.
        /// </summary>
        public EnemyBullet(Engine.GameEngine pTheGame, FarseerPhysics.Dynamics.World pWorld, Scenes.WorldScene pScene, string pTexture, float pDamage, bool pIsTracer, bool pIsBomb, bool pIsTimedBomb, bool pIsThrowable)
            : base(pTheGame, pWorld, pScene)
        {
            TextureName = pTexture;
            IsActive = false;
           
            istracer = false;
            speed = 250.0f;
            iscollisioned = false;
            pos_bomb = Vector2.Zero;
            wait_tracershot = 0.0f;
            wait_timedbomb = 0.0f;
            bulletTextureName = "";
            rocketSpeed = 200.0f;
            IsNasted = false;
            IsDied = false;

            IsTimedBomb = pIsTimedBomb;
            IsThrowable = pIsThrowable;
            bulletTextureName = pTexture;
            if (pIsBomb == true)
            { 
                IsExplosive = true;
            
            }

            // The same id selects both the drawn texture and the vertex set for the physics shape,
            // so content must provide both under that name.
            texture_bullet = theGame.engineContent.FindTexureByID(pTexture);
            Damage = pDamage;
            istracer = pIsTracer;
            VerticiesContentClass v = theGame.engineContent.FindVerticesById(pTexture);
            body = Engine.Farseer.PhysicHelper.CreateBodyFromVertices(theWorld, v.Vertics, 1);
            // The vertex origin is stored in simulation units and converted once here for use as
            // the draw origin.
            origin = ConvertUnits.ToDisplayUnits(v.Origin);
            body.BodyType = BodyType.Dynamic;
            body.IsBullet = true;
            // Gravity applies to non-tracer bombs and, through the next check, to throwables;
            // everything else flies straight.
            if (pIsBomb == true && pIsTracer == false)
            {
                body.IgnoreGravity = false;
            }
            else
            {
                body.IgnoreGravity = true;
            }
            if (pIsThrowable == true)
            {
                body.IgnoreGravity = false;
            }

            // Timed bombs and throwables get low friction and bounce and may rotate, so they can
            // roll after landing.
            if (IsTimedBomb == true || IsThrowable == true)
            {

                body.Friction = 0.1f;
                body.Restitution = 0.1f;
                body.FixedRotation = false;
            }
            body.Enabled = false;
            body.UserData = this;
            // The body sits in Cat12 and collides only with Cat1, Cat2 and Cat31; contacts are
            // routed to the scene's OnCollision handler.
            body.CollisionCategories = Category.Cat12;
            body.CollidesWith = Category.Cat1 | Category.Cat2 | Category.Cat31;
            body.OnCollision += new OnCollisionEventHandler(theScene.OnCollision);
           

            Texture2D par = theGame.engineContent.FindTexureByID("bulletp_1");

            animationGranade = theGame.engineContent.FindAnimationByID("granadebomb");

            sprite.IsAnimationComplete = false;
            sprite.FrameIndex = 0;
            if (IsExplosive == true || istracer == true || IsThrowable==true)
            {
                sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
                
                // Only half the texture height feeds both origin coordinates.
                originbomb = new Vector2(sprite.Animation.Texture.Height / 2f, sprite.Animation.Texture.Height / 2f);

            }
            if (istracer == true || IsThrowable==true)
            {
                if (IsThrowable == true)
                {
                    wait_tracershot = 0.5f;

                }
                else
                {
                    wait_tracershot = 0.2f;
                }
                // Rocket speed drives the homing step in Update; the default is 200, and the two
                // named textures raise it to 250 and 500.
                if (pTexture == "bullet_3")
                {
                    rocketSpeed = 250.0f;
                }
                if (pTexture == "erocket")
                {
                    rocketSpeed = 500.0f;
                    // The larger particle engine arguments give the rocket a heavier trail than
                    // the 6/6/4 used by other tracers and the 3/3/2 used by plain bullets.
                    particles = new SimpleParticleEngine(par, ConvertUnits.ToDisplayUnits(body.Position), 16, 16, 14, false, Color.White, true);
                }
                else
                {
                    particles = new SimpleParticleEngine(par, ConvertUnits.ToDisplayUnits(body.Position), 6, 6, 4, false, Color.White, true);
                }
            }
            else
            {
                particles = new SimpleParticleEngine(par, ConvertUnits.ToDisplayUnits(body.Position), 3, 3, 2, false, Color.White, true);
            }

            isexplosive = IsExplosive;
            if (IsExplosive == true )
            {
                // Heavier explosives (Damage above 8) pick snd_bomb1 or snd_bomb2 at random, since
                // Random.Next excludes its upper bound; lighter ones always use snd_bomb3.
                if (pDamage > 8)
                {
                    snd_onground = theGame.engineContent.FindSoundById("snd_bomb" + theScene.random.Next(1, 3)).SoundEffect.CreateInstance();
                }
                else
                {
                    snd_onground = theGame.engineContent.FindSoundById("snd_bomb"+3).SoundEffect.CreateInstance();
                }

            }
  
        }

        /// <summary>
        /// Resets all per-flight state so a used instance can be fired again. pPos and pTargetpos
        /// are in simulation units: pPos is assigned straight to the body, and Update converts
        /// targetPos with ToDisplayUnits.
        /// </summary>
        public void ActivateBullet(SpriteEffects pSp, Microsoft.Xna.Framework.Vector2 pPos, Microsoft.Xna.Framework.Vector2 pTargetpos)
        {

            sp = pSp;
            body.Position = pPos;
            targetPos = pTargetpos;
            IsExplosive = isexplosive;
            iscollisioned = false;
            wait_tracershot = 0.0f;
            wait_timedbomb = 0.0f;
            IsNasted = false;
            IsDied = false;
            // Velocity is cleared first so a reused body carries no motion from its previous
            // flight.
            body.LinearVelocity = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
            sprite.IsAnimationComplete = false;
            sprite.FrameIndex = 0;
            if ( IsExplosive == true || istracer == true || IsThrowable==true)
            {
                sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
                originbomb = new Vector2(sprite.Animation.Texture.Height / 2f, sprite.Animation.Texture.Height / 2f);

            }
            if (istracer == true || IsThrowable==true)
            {
                // Tracers and throwables launch sideways at 180 display units per second, to the
                // left when the sprite is flipped horizontally.
                if (sp != SpriteEffects.FlipHorizontally)
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(180.0f, 0.0f));
                }
                else
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(-180.0f, 0.0f));
                }
                if (IsThrowable == true)
                {
                    wait_tracershot = 0.5f;

                }
                else
                {
                    wait_tracershot = 0.2f;
                }

            }
           
            // The body is enabled last, after position and velocity are set, so it never simulates
            // with stale state.
            body.Enabled = true;
            IsActive = true;

            
        }

        /// <summary>
        /// Timed bombs only arm their fuse here; every other projectile explodes on ground contact.
        /// Each call on a timed bomb restarts the two-second fuse.
        /// </summary>
        public override void SetObjectOnGround()
        {
            if (IsTimedBomb == true)
            {
                wait_timedbomb = 2.0f;
               
            }
            else
            {
                iscollisioned = true;
                if (IsExplosive == true)
                {
                    // Heavier explosions play their sound at 0.3 volume and lighter ones at full
                    // volume.
                    if (Damage > 8)
                    {
                        theGame.PlaySound(snd_onground,0.3f);
                    }
                    else
                    {
                        theGame.PlaySound(snd_onground, 1.0f);
                    }
                }
               
                body.Enabled = false;
                sprite.IsAnimationComplete = false;
                sprite.FrameIndex = 0;
                sprite.PlayAnimation(animationGranade);
                originbomb = new Vector2(sprite.Animation.Texture.Height / 2f, sprite.Animation.Texture.Height / 2f);
                // For example, Damage 10 draws the explosion at scale 1.0 and Damage 5 at scale
                // 0.5.
                if (Damage > 8)
                {
                    _zoombomb = 1.0f;
                }
                else
                {
                    _zoombomb = 0.5f;
                }
                // The explosion is drawn 4 units right and 16 units up from the body, except for
                // bullet_4, which gets no vertical offset.
                pos_bomb = new Microsoft.Xna.Framework.Vector2(4.0f, -16);
                if (bulletTextureName == "bullet_4")
                {
                    pos_bomb = new Microsoft.Xna.Framework.Vector2(4.0f, 0);
                }
            }
            base.SetObjectOnGround();
        }
        /// <summary>
        /// Plain bullets are removed at once; explosive and tracer projectiles keep iscollisioned
        /// set so Draw plays their explosion first.
        /// </summary>
        public void BulletHit()
        {
            iscollisioned = true;
            body.Enabled = false;
            if (istracer == false && IsExplosive == false)
            {
                IsNasted = true;
            }
 
        }
        /// <summary>
        /// Same split as BulletHit, except that it checks IsExplosive before istracer and always
        /// disables the body before passing the damage on to the base class.
        /// </summary>
        public override void Hit(float pDamage)
        {
            if (IsExplosive == false && istracer == false)
            {
                IsNasted = true;
            }
            else
            {
                iscollisioned = true;
            }
            body.Enabled = false;
            base.Hit(pDamage);
        }
        /// <summary>
        /// Movement logic runs only while the projectile is active, not yet IsNasted, and still has
        /// a body.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (IsNasted == true || body == null || IsActive == false)
                return;

            if (istracer == true || IsExplosive == true)
            {
                if (iscollisioned == false)
                {
                    // Throwables steer toward the target only while their launch countdown is
                    // running; when it reaches zero, velocity is zeroed and gravity takes over.
                    if (IsThrowable==true && IsOnGround==false)
                    {
                        float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (wait_tracershot > 0.0f)
                        {
                            wait_tracershot = Math.Max(0.0f, wait_tracershot - time);
                            if (wait_tracershot <= 0.0f)
                            {
                                wait_tracershot = 0.0f;
                                body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0.0f,0.0f));
                            }
                            // Each frame moves the body straight toward the target by rocketSpeed
                            // times the elapsed time, for example 500 × 1/60 ≈ 8.3 display units
                            // per frame for an erocket.
                            float step = time * rocketSpeed;

                            Vector2 direction = ConvertUnits.ToDisplayUnits(targetPos) - ConvertUnits.ToDisplayUnits(body.Position);
                            direction.Normalize();
                            currentPos = direction * step;
                            body.Position += ConvertUnits.ToSimUnits(currentPos);
                            // The body is turned to face its direction of travel, and Draw uses
                            // this rotation for the bullet texture.
                            body.Rotation = (float)Math.Atan2(direction.Y, direction.X);
                        }
                    }
                    else if (istracer == true && IsOnGround==false)
                    {
                        float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (wait_tracershot > 0.0f)
                        {
                            wait_tracershot = Math.Max(0.0f, wait_tracershot - time);
                            if (wait_tracershot <= 0.0f)
                            {
                                wait_tracershot = 0.0f;
                                body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0.0f, 0.0f));
                               
                            }
                        }
                        float step = time * rocketSpeed;

                        Vector2 direction = ConvertUnits.ToDisplayUnits(targetPos) - ConvertUnits.ToDisplayUnits(body.Position);
                        direction.Normalize();
                        currentPos = direction * step;
                        body.Position += ConvertUnits.ToSimUnits(currentPos);
                        body.Rotation = (float)Math.Atan2(direction.Y, direction.X);
                    }
                    else if (IsTimedBomb == true)
                    {
                        // When the fuse runs out, the bomb stops, disables its body and switches
                        // to the explosion animation at full scale.
                        float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (wait_timedbomb > 0.0f)
                        {
                            wait_timedbomb = Math.Max(0.0f, wait_timedbomb - time);
                            if (wait_timedbomb <= 0.0f)
                            {
                                wait_timedbomb = 0.0f;
                                iscollisioned = true;
                                body.Enabled = false;
                                sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("granadebomb"));
                                originbomb = new Vector2(sprite.Animation.Texture.Height / 2f, sprite.Animation.Texture.Height / 2f);
                                
                                    _zoombomb = 1.0f;
                               
                                pos_bomb = new Microsoft.Xna.Framework.Vector2(4.0f, -16);
                            }
                        }
                      

                    }
                
                }
            }
            else
            {
                // Plain bullets have their velocity reset every frame, so collisions and gravity
                // never slow them: rightward with no flip, positive Y with a vertical flip,
                // leftward otherwise.
                if (sp == SpriteEffects.None)
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(speed, 0.0f));
                }
                else if (sp == SpriteEffects.FlipVertically)
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(0.0f, speed));
                }
                else
                {
                    body.LinearVelocity = ConvertUnits.ToSimUnits(new Microsoft.Xna.Framework.Vector2(-speed, 0.0f));
                }

            }
            // The particle trail follows the body every frame, including while the explosion
            // plays.
            particles.EmitterLocation = ConvertUnits.ToDisplayUnits(new Vector2(body.Position.X, body.Position.Y));
            particles.Update();

            Microsoft.Xna.Framework.Vector2 pos = ConvertUnits.ToDisplayUnits(body.Position);
            // Any projectile leaving these display-unit bounds is marked IsNasted and stops
            // updating and drawing.
            if (pos.Y > 610.0f || pos.X < -10.0f || pos.X >500.0f)
            {
                IsNasted = true;
            }
          
            base.Update(gameTime);

          
        }

        /// <summary>
        /// Draws the explosion animation after a collision, or else the particle trail and the
        /// rotated bullet texture.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // An active projectile whose body has been released is marked IsNasted so it is not
            // drawn.
            if (IsActive == true && IsNasted == false && body == null)
            {
                IsNasted = true;
            }

            if (IsNasted == true || body == null || IsActive == false)
                return;
            
                if (iscollisioned == true)
                {
                    // The explosion is drawn until its animation completes, then the projectile is
                    // marked IsNasted.
                    if (sprite.IsAnimationComplete == false)
                        sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position) + pos_bomb, SpriteEffects.None, _zoombomb, 0.0f, originbomb, Color.White);
                    else
                        IsNasted = true;
                }
                else
                {
                    particles.Draw(spriteBatch);
                    spriteBatch.Draw(texture_bullet, ConvertUnits.ToDisplayUnits(body.Position), null, Color.White, body.Rotation, origin, 1.0f, SpriteEffects.None, 0.0f);
                }
            
            

            base.Draw(gameTime, spriteBatch);
        }

        /// <summary>
        /// The body may already be null after Dispose, so it is checked before being disabled.
        /// </summary>
        public override void Deactivate()
        {
            IsActive = false;
            if (body != null)
            {
                body.Enabled = false;
            }
            base.Deactivate();
        }
        /// <summary>
        /// Removes the body from the world and detaches the scene's collision handler before
        /// disposing it; body is then set to null, which Update and Draw check for.
        /// </summary>
        public override void Dispose()
        {
            if (body != null)
            {
                theWorld.RemoveBody(body);
                body.OnCollision -= new OnCollisionEventHandler(theScene.OnCollision);
                body.Dispose();
                body = null;
            }
            if (snd_onground != null)
                snd_onground.Dispose();
            base.Dispose();
        }
    }
}
