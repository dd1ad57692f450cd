/*
 * Pooled projectile backed by a Farseer body. The constructor builds a disabled, gravity-free,
 * continuous-collision rectangle, and Fire later places it, enables it and pushes it with an
 * impulse. While the bullet is alive, Update moves a particle emitter along with the body and
 * retires the bullet once it leaves the top of the screen, and Draw renders the trail and then the
 * sprite. BulletHit retires the bullet on impact unless the scene is in drill mode. The IsAlive
 * flag and body.Enabled are kept in step, so an inactive bullet neither simulates nor draws.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;

using Engine;
using Engine.Sprite;
using Engine.Helper;
using Engine.Objects.Player;

using Scenes;

namespace Engine.Objects.Player
{
    /// <summary>
    /// 파일명 : Bullet.cs
    /// 작성일 : 2014년 2월 17일
    /// 설  명 : 구슬 클래스를 정의한다.
    /// </summary>
    public class Bullet
    {
        private World world;
        private Body body;
        private Texture2D texture_bullet;
        private ParticleSystem.SimpleParticleEngine particles;
        /// <summary>
        /// Atan2(-40, 0) is -π/2 radians, so fired bullets face straight up the screen.
        /// </summary>
        private float rotation = (float)Math.Atan2(-40, 0);
        private WorldScene theScene;
        private Vector2 origin;
        private bool isalive;
        /// <summary>
        /// Setting false also disables the body; setting true leaves the body alone, which is why
        /// Fire enables it itself.
        /// </summary>
        public bool IsAlive
        {
            get { return isalive; }
            set 
            { 
                isalive = value;

                if (value == false)
                {
                    body.Enabled = false;
                }
            }
        }

        public float Damage { get; private set; }

        public Bullet(GameEngine theGame, World pWorld, WorldScene pTheScene, float pDamage, string pBulletTexture, string pParticleTexture)
        {
            world = pWorld;
            theScene = pTheScene;

            body = BodyFactory.CreateRectangle(pWorld, ConvertUnits.ToSimUnits(5), ConvertUnits.ToSimUnits(3), 1.0F);
            body.BodyType = BodyType.Dynamic;
            // Continuous collision keeps a fast bullet from skipping through thin bodies between
            // steps.
            body.IsBullet = true;
            body.IgnoreGravity = true;
            body.Enabled = false;
            body.UserData = this;
            body.CollisionCategories = Category.Cat31;
            // Cat2 is the category Casing gives shells, so no continuous collision runs against
            // shells or against other bullets.
            body.IgnoreCCDWith = Category.Cat31 | Category.Cat2;

            // Excludes the scene player's chassis and its three wheels from collisions with this
            // bullet.
            body.IgnoreCollisionWith(theScene.player.body);
            body.IgnoreCollisionWith(theScene.player.wheel1);
            body.IgnoreCollisionWith(theScene.player.wheel2);
            body.IgnoreCollisionWith(theScene.player.wheel3);

            texture_bullet = theGame.engineContent.FindTexureByID(pBulletTexture);
            particles = new ParticleSystem.SimpleParticleEngine(theGame.engineContent.FindTexureByID(pParticleTexture),
                ConvertUnits.ToDisplayUnits(body.Position), 1, 1, 1, false, Color.White, true);
            origin = new Vector2(texture_bullet.Width / 2.0f, texture_bullet.Height / 2.0f);

            IsAlive = false;
            Damage = pDamage;
        }

        public bool BulletHit()
        {
            // In drill mode a hit returns false and the bullet keeps flying.
            if (theScene.activeExtraMode == ExtraMode.emDrill)
            {
                return false;
            }

			IsAlive = false;
            // Zeroed so that the next Fire impulse starts from rest.
            body.LinearVelocity = new Vector2(0, 0);
                          
            return true;
        }
        
        public void Dispose()
        {
            if (body != null)
            {
                world.RemoveBody(body);
                body.Dispose();
                body = null;
            }
        }

        public void Fire(float pForce, Vector2 pDirection, Vector2 pPos)
        {
            body.Position = ConvertUnits.ToSimUnits(pPos);
            body.Rotation = rotation;
            particles.EmitterLocation = ConvertUnits.ToDisplayUnits(new Vector2(body.Position.X, body.Position.Y));

            IsAlive = true;
            body.Enabled = true;

            Vector2 force = pDirection * ConvertUnits.ToSimUnits(pForce);

            body.ApplyLinearImpulse(force);
        }

        public void Update(GameTime gameTime)
        {
            if (isalive == false)
            {
                return;
            }

            // A display Y below -10 means the bullet has left the top edge; it is retired here
            // with its velocity zeroed.
            if (ConvertUnits.ToDisplayUnits(body.Position.Y) < -10)
            {
                isalive = false;
                body.Enabled = false;
                body.LinearVelocity = new Vector2(0, 0);
                return;
            }

			particles.EmitterLocation = ConvertUnits.ToDisplayUnits(body.Position);


            particles.Update();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (isalive == false || body.Enabled == false)
            {
                return;
            }

            // The trail is drawn first so the sprite sits on top of it.
            particles.Draw(spriteBatch);

            spriteBatch.Draw(texture_bullet,
						ConvertUnits.ToDisplayUnits(new Vector2(body.Position.X,body.Position.Y)),
                        null,
                        Color.White,
                        body.Rotation,
                        origin,
                        1,
                        SpriteEffects.None, 0);
        }
    }
}
