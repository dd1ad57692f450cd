/*
 * Runs a homing rocket fired from the player's position at a Plane or HelicTransport chosen by
 * GetTargetObject. Each Update moves its kinematic body straight toward the target's body at a
 * fixed display speed, turns it to face the target and trails particles. If the target dies, is
 * IsNasted or has no body, or the rocket is hit, it counts as collided and stops moving. HitBullet
 * deals its damage to a given target, and Draw then plays the explosion at the rocket's last
 * position until it ends and sets IsNasted.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Engine.Helper;
using Scenes;
using Engine.Objects;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using Engine.Sprite;

namespace Engine.Objects.Player
{
    public class ItemRocket : GameObject
    {
        Body body;

        public Body Body
        {
            get { return body; }
        }

        private bool iscollisioned;
        Texture2D texture;
        Vector2 origin;
        private Vector2 originbomb;
        public float damage = 2.5f;
        private AnimationPlayer sprite;
        private Vector2 currentPos;
        private GameObject targetObject;
        private ParticleSystem.SimpleParticleEngine particles;

		public ItemRocket(GameEngine pTheGame, World pWorld, WorldScene pScene, GameObject pTarget)
            : base(pTheGame, pWorld, pScene)
        {
            targetObject = pTarget;
            // Without a target the rocket is IsNasted at once and no body is created; the null
            // body check in Draw covers this case.
            if (targetObject == null)
            {
                IsNasted = true;
                return;
            }

            IsExplosive = true;

            texture = theGame.engineContent.FindTexureByID("bomb_rocket");

            body = PhysicHelper.CreateBodyFromImage(pWorld, texture, 0.1f);

            origin = ConvertUnits.ToDisplayUnits(Camera.Instance.CompoundPolygonOrigin);
            // Kinematic and gravity-free, so only Update moves it; IsBullet turns on continuous
            // collision for this fast-moving body.
            body.BodyType = BodyType.Kinematic;
            body.IsBullet = true;
            body.IgnoreGravity = true;

            body.UserData = this;
            body.FixedRotation = false;

            // Cat30 colliding only with Cat10, the category ItemGift gives its parachute body.
            body.CollisionCategories = FarseerPhysics.Dynamics.Category.Cat30;
            body.CollidesWith = FarseerPhysics.Dynamics.Category.Cat10;


            body.OnCollision += pScene.OnCollision;

            body.Position = theScene.player.body.Position;

            // The explosion animation is set up now; Draw shows it only after the rocket has
            // collided.
            sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
            originbomb = new Vector2(sprite.Animation.Texture.Height / 2.0f, sprite.Animation.Texture.Height / 2.0f);
            particles = new ParticleSystem.SimpleParticleEngine(theGame.engineContent.FindTexureByID("bulletp_1"), ConvertUnits.ToDisplayUnits(body.Position), 8, 16, 3, false, Color.White, true);

            // Stopping first makes the rocket sound start over if it is already playing.
            theGame.StopSound(theScene.snd_rocket);
            theGame.PlaySound(theScene.snd_rocket, 1f);
        }

        /// <summary>
        /// Ends the flight and damages the target, doubled under emDoublePower: 2.5 becomes 5.
        /// </summary>
        public void HitBullet(GameObject pTarget)
        {
            iscollisioned = true;
            body.Enabled = false;
            pTarget.Hit(damage * (theScene.activeExtraMode == ExtraMode.emDoublePower ? 2 : 1));
        }

        /// <summary>
        /// Any damage to the rocket itself ends its flight.
        /// </summary>
        public override void Hit(float pDamage)
        {
            iscollisioned = true;
            base.Hit(pDamage);
        }


        public override void Update(GameTime gameTime)
        {
            // leave at once if the bullet is nasted
            if (IsNasted || iscollisioned) { return; }

            if (targetObject == null)
            {
                iscollisioned = true;
                base.Update(gameTime);
                return;
            }     

            Body tbody = null;

            if (!targetObject.IsNasted)
            {

                // A dead target ends the flight; this path returns without calling base.Update.
                if (targetObject.IsDied)
                {
                    iscollisioned = true;
                    return;
                }

                // GetTargetObject only picks these two types, and tbody is read from whichever one
                // the target is.
                if (targetObject is Enemies.Plane)
                {
                    tbody = (targetObject as Enemies.Plane).body;

                    if ((targetObject as Enemies.Plane).body == null)
                    {
                        iscollisioned = true;
                        return;
                    }
                }
                else if (targetObject is Enemies.HelicTransport)
                {
                    tbody = (targetObject as Enemies.HelicTransport).body;

                    if ((targetObject as Enemies.HelicTransport).body == null)
                    {
                        iscollisioned = true;
                        return;
                    }
                }


                if (iscollisioned) { return; }
                float t = (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Speed is 560 display units per second along the unit direction; at 60 frames per
                // second, t is about 0.0167, giving a step of about 9.3.
                float metreadvancedconst = 560.0f;
                Vector2 rocketToPlane = ConvertUnits.ToDisplayUnits(tbody.Position) - ConvertUnits.ToDisplayUnits(body.Position);
                rocketToPlane.Normalize();
                currentPos = rocketToPlane * (metreadvancedconst * t);
                body.Position += ConvertUnits.ToSimUnits(currentPos);
                body.Rotation = (float)Math.Atan2(rocketToPlane.Y, rocketToPlane.X);
                // The particle emitter follows the body, offset by (5, -4) display units.
                particles.EmitterLocation = ConvertUnits.ToDisplayUnits(new Vector2(body.Position.X, body.Position.Y)) + new Vector2(5, -4);
                particles.Update();
            }
            else
            {
                // A target that is IsNasted ends the flight.
                iscollisioned = true;
            }

            base.Update(gameTime);

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // leave at once if the bullet is nasted
            if (IsNasted || body == null) { return; }

            // After a collision the explosion is drawn at 0.6 scale until it completes, then
            // IsNasted is set.
            if (iscollisioned)
            {
                if (!sprite.IsAnimationComplete)
                    sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 0.6f, 0, originbomb, Color.White);
                else
                    IsNasted = true;
            }
            else
            {
                particles.Draw(spriteBatch);
                spriteBatch.Draw(texture, ConvertUnits.ToDisplayUnits(body.Position), null, Color.White, (float)body.Rotation, origin, 1f, SpriteEffects.None, 0f);
            }
            base.Draw(gameTime, spriteBatch);
        }

        public override void Deactivate()
        {
            Dispose();
            base.Deactivate();
        }

        public override void Dispose()
        {
            // Unsubscribes and removes the body once, nulling it so Draw and repeat calls skip it.
            if (body != null)
            {
                theWorld.RemoveBody(body);
                body.OnCollision -= theScene.OnCollision;
                body.Dispose();
                body = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Returns the first living, not IsNasted Plane or HelicTransport in array order, or null
        /// when there is none, which the constructor handles by setting IsNasted.
        /// </summary>
        public static GameObject GetTargetObject(WorldScene pScene)
        {
            GameObject _targetObject = null;
            for (int i = 0; i < pScene.gameObject.Length; i++)
            {
                if (pScene.gameObject[i] != null)
                {
                    GameObject pGameObject = pScene.gameObject[i];
                    if (!pGameObject.IsNasted && !pGameObject.IsDied)
                    {
                        if (pGameObject is Enemies.Plane || pGameObject is Enemies.HelicTransport)
                        {
                            _targetObject = pGameObject;
                            break;
                        }
                    }
                }
            }
            return _targetObject;
        }

    }
}
