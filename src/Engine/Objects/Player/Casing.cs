/*
 * Spent shell ejected when a turret fires: a dynamic body shaped from the shell texture's outline,
 * disabled until Fire places it with a little random horizontal jitter, tilts it and pushes it
 * with a small impulse. Setting IsAlive keeps body.Enabled in step with the flag and, on
 * activation, starts a two-second lifetime. Update counts that lifetime down with frame time and
 * then retires the casing. Draw renders only live casings, centred on the texture, and Dispose
 * removes the body from the world.
 */
using System;
using System.Linq;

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
    /// 파일명 : Casing.cs
    /// 작성일 : 2014년 2월 17일
    /// 설  명 : 총알 껍데기 클래스를 정의한다.
    /// </summary>
    public class Casing
    {
        World world;
        GameEngine theGame;
        Vector2 origin;
        Texture2D texture;

        /// <summary>
        /// Seconds left before a live casing retires; setting IsAlive to true resets it to 2.
        /// </summary>
        float destroytime;

        bool isalive;

        public Body body { get; private set; }

        public bool IsAlive
        {
            get { return isalive; }
            set 
            { 
                isalive = value;
                body.Enabled = value;
                if (value)
                {
                    destroytime = 2.0f;
                }
            }
        }
        
        public Casing(GameEngine pTheGame, World pWorld, Turret pTurret, string pBulletTexture)
        {
            theGame = pTheGame;
            world = pWorld;
            texture = theGame.engineContent.FindTexureByID(pBulletTexture);

            // The body shape comes from the texture's outline, with density 5.
            body = PhysicHelper.CreateBodyFromImage(pWorld, texture, 5.0F);
            body.BodyType = BodyType.Dynamic;
            body.Enabled = false;
            body.FixedRotation = false;
            body.Restitution = 0.4F;
            body.Friction = 0.4f;
            body.SleepingAllowed = true;
            body.CollisionCategories = Category.Cat2;
            // Collides with Cat1 only, so shells pass through bullets (Cat31) and through each
            // other (Cat2).
            body.CollidesWith = Category.Cat1;

            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);

            IsAlive = false;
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

        public void Fire(Vector2 pDirection, Vector2 pPosition)
        {
            // Spawn point is pPosition in simulation units, plus a random horizontal jitter of -3
            // to 2 pixels (Next excludes its upper bound), plus pDirection * 2, which is already
            // in simulation units.
            body.Position = ConvertUnits.ToSimUnits(pPosition) + 
                            ConvertUnits.ToSimUnits(new Vector2(theGame.random.Next(-3, 3), 0)) + 
                            (pDirection * 2);
            body.Rotation = 0.3f;

            IsAlive = true;
            body.Enabled = true;

            // The impulse is pDirection scaled by 2 pixels converted to simulation units.
            Vector2 force = pDirection * ConvertUnits.ToSimUnits(2.0f);

            body.ApplyLinearImpulse(force);
        }

        public void Update(GameTime gameTime)
        {
            if (isalive == true)
            {
                float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                
                if (destroytime > 0)
                {
                    // Clamped at 0: for example, 0.01 s left and a 0.016 s frame yields 0, and the
                    // casing retires this frame.
                    destroytime = Math.Max(0.0f, destroytime - time);

                    if (destroytime <= 0)
                    {
                        destroytime = 0;
                        isalive = false;
                        body.Enabled = false;
                        return;
                    }
                }
                else
                {
                    // With no countdown left, a live casing retires once its display Y passes 620.
                    if (ConvertUnits.ToDisplayUnits(body.Position).Y > 620)
                    {
                        isalive = false;
                        body.Enabled = false;
                        destroytime = 0;
                    }
                }

            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (isalive == true)
            {
                spriteBatch.Draw(texture,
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
}
