/*
 * Drives a supply box of coin, heal or item kind that spawns above the view at a random X, falls
 * under physics and opens a kinematic parachute joined to it once its display Y reaches
 * openparachutePositionY. While the parachute is attached, Update pushes it down at a fixed speed
 * and sways it, so the box hangs from it through a revolute joint. Shooting the parachute removes
 * it and plays a die animation where it was; damaging the box hands out its reward through the
 * scene, and Kill then plays the gift explosion. Draw sets IsNasted once the death animation ends,
 * after which Update and Draw do nothing, and Dispose or Deactivate release the bodies and joint
 * from the world.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Engine.Helper;
using Engine.Sprite;
using Scenes;
using FarseerPhysics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using System;
using FarseerPhysics.Common;
using System.Collections.Generic;
using System.Linq;

namespace Engine.Objects.Player
{
    public class ItemGift : GameObject
    {
        /// <summary>
        /// Used for the spawn X and the reward rolls; Dispose sets it to null.
        /// </summary>
        private System.Random random = new System.Random();

        /// <summary>
        /// Radians added to the parachute rotation on each Update frame, not scaled by elapsed
        /// time; its sign flips every 2 seconds so the parachute sways back and forth.
        /// </summary>
        private float angleIncrementParachute = 0.001f;
        /// <summary>
        /// Scale for the death animation in Draw; Kill lowers it to 0.5 for the gift explosion.
        /// </summary>
        private float _zoom = 1.9f;
        private Joint joint_parasoldier;

        private Animation paraAnimation;

        //Soldier Animations
        private Animation idleAnimation;
        private Animation dieAnimation;
        private Animation giftAnimation;

        private AnimationPlayer spriteSoldier;
        private AnimationPlayer spritePara;

        public Vector2 origin;
        private Vector2 originPara;
        /// <summary>
        /// Offset added to the parachute's display position when it is hit, giving the spot where
        /// its die animation is drawn.
        /// </summary>
        private Vector2 pos_diepara = new Vector2(13, 12);

        private Vector2 originDie;


        /// <summary>
        /// Passed to the scene's GetGift as the item index for item boxes.
        /// </summary>
        private int giftno;
        private GiftType giftType;
        /// <summary>
        /// Stays true until the parachute opens, so a box opens its parachute at most once.
        /// </summary>
        private bool isfirstjump = true;

        //Soldier Body
        public Body body { get; private set; }
        public Body bodyPara { get; private set; }
        private Color diecolor = Color.White;



        //Parachute
        private bool hasparachute;
        private float dropSpeed;
        /// <summary>
        /// Display Y at which the parachute opens; with -1 and a spawn Y of -40, the box falls
        /// about 39 display units under gravity first.
        /// </summary>
        private int openparachutePositionY;
        private bool isparachutehit;


        private Vector2 lastParaPosition;
        /// <summary>
        /// Seconds left before the sway direction flips; 0 means the timer has not started yet.
        /// </summary>
        private float wait_ParaRotator;

		public ItemGift(GameEngine pTheGame, World pWorld, WorldScene pScene, GiftType pGiftType, int pGiftNo, float pDropSpeed)
            : base(pTheGame, pWorld, pScene)
        {
            giftType = pGiftType;
            giftno = pGiftNo;
            dropSpeed = pDropSpeed;
            openparachutePositionY = -1;
            // With Life 0.5, any single hit of 0.5 damage or more opens the box.
            this.TotalLife = 0.5f;
            this.Life = 0.5f;
			Texture2D pTextureParachute = pTheGame.engineContent.FindTexureByID("box_para");
			if (giftType == GiftType.gtCoin)
			{
				idleAnimation = new Animation(pTheGame.engineContent.FindTexureByID("box_coin"), 0.1f, false);
			}
			else if (giftType == GiftType.gtHeal)
			{
				idleAnimation = new Animation(pTheGame.engineContent.FindTexureByID("box_heal"), 0.1f, false);
			}
			else if (giftType == GiftType.gtItem)
			{
				idleAnimation = new Animation(pTheGame.engineContent.FindTexureByID("box_item"), 0.1f, false);
			}
            // Fixed rotation keeps the box upright while it hangs from the parachute joint.
            body = PhysicHelper.CreateBodyFromImage(pWorld, idleAnimation.Texture, 1f);
            body.BodyType = BodyType.Dynamic;
            body.FixedRotation = true;
            // UserData lets the scene's OnCollision handler get this object back from the body.
            body.UserData = this;
            origin = new Vector2(idleAnimation.Texture.Width / 2.0f, idleAnimation.Texture.Height / 2.0f);

            // The box is Cat16 and the parachute Cat10, and both collide with Cat1, Cat30 and
            // Cat31; ItemRocket bodies are Cat30 and collide only with Cat10, so rockets can hit
            // the parachute but not the box.
            body.CollisionCategories = FarseerPhysics.Dynamics.Category.Cat16;
            body.CollidesWith = FarseerPhysics.Dynamics.Category.Cat1 | FarseerPhysics.Dynamics.Category.Cat30 | FarseerPhysics.Dynamics.Category.Cat31;


            // The upper bound of Random.Next is exclusive, so X runs from 80 to 399 display units;
            // Y -40 places the box above the top edge.
            Vector2 dynamicpos= new Vector2(random.Next(80, 400), -40);
            body.Position = ConvertUnits.ToSimUnits(dynamicpos);

            body.OnCollision += pScene.OnCollision;


            // The parachute is kinematic, so its fall comes from the velocity set in Update and
            // not from gravity; it stays disabled until Update opens it.
            bodyPara = PhysicHelper.CreateBodyFromImage(pWorld, pTextureParachute, 1f);
            bodyPara.BodyType = BodyType.Kinematic;
            bodyPara.UserData = this;
            bodyPara.CollisionCategories = FarseerPhysics.Dynamics.Category.Cat10;
            bodyPara.CollidesWith = FarseerPhysics.Dynamics.Category.Cat1 | FarseerPhysics.Dynamics.Category.Cat30 | FarseerPhysics.Dynamics.Category.Cat31;
            bodyPara.Enabled = false;
            bodyPara.Position = ConvertUnits.ToSimUnits(new Vector2(dynamicpos.X-32, dynamicpos.Y-pTextureParachute.Height+20));

            // The collision handling for the parachute is set using the bodyPara.OnCollision callback
            bodyPara.OnCollision += pScene.OnCollision;

            giftAnimation = pTheGame.engineContent.FindAnimationByID("giftexplosion");
            dieAnimation = pTheGame.engineContent.FindAnimationByID("die");
			paraAnimation = new Animation(pTextureParachute, 0.4f, false);
            spriteSoldier.PlayAnimation(idleAnimation);
			spritePara.PlayAnimation(paraAnimation);
			originPara = new Vector2(pTextureParachute.Width / 2.0f, pTextureParachute.Height / 2.0f);
            // Centres one frame of the die animation: frame width is texture width divided by
            // FrameCount, and both sizes are scaled by 1.5 and halved.
            originDie = new Vector2(dieAnimation.Texture.Width / dieAnimation.FrameCount * 1.5f / 2.0f,
                    dieAnimation.Texture.Height * 1.5f / 2.0f);
        }

        /// <summary>
        /// Called when the parachute is shot: remembers where to draw its die animation, switches
        /// spritePara to it and sets isparachutehit so Draw keeps showing it after the body is
        /// gone.
        /// </summary>
        public void HitParachute()
        {
            lastParaPosition = ConvertUnits.ToDisplayUnits(bodyPara.Position) + pos_diepara;
            spritePara.PlayAnimation(dieAnimation);
            isparachutehit = true;
            RemoveParachute();
        }
        /// <summary>
        /// Clears hasparachute first so Update and Draw stop touching bodyPara, then removes the
        /// joint and unsubscribes the scene handler before removing and disposing the body; returns
        /// early when bodyPara is already null.
        /// </summary>
        private void RemoveParachute()
        {
            hasparachute = false;
            if (bodyPara == null) { return; }
            theWorld.JointList.Remove(joint_parasoldier);
            joint_parasoldier.Enabled = false;
            joint_parasoldier = null;
            bodyPara.OnCollision -= theScene.OnCollision;
            theWorld.BodyList.Remove(bodyPara);
            bodyPara.Dispose();
            bodyPara = null;
        }
        /// <summary>
        /// Drops a still attached parachute, disables the box body so it stops colliding, and
        /// switches to the gift explosion at zoom 0.5 with an origin of half the scaled texture
        /// height on both axes.
        /// </summary>
        public override void Kill()
        {
            if (hasparachute) RemoveParachute();
            body.Enabled = false;
            spriteSoldier.PlayAnimation(giftAnimation);
            _zoom = 0.5f;
            originDie = new Vector2(giftAnimation.Texture.Height * _zoom / 2.0f,
                    giftAnimation.Texture.Height * _zoom / 2.0f);
            base.Kill();
        }
        /// <summary>
        /// When Life reaches 0 or below, grants the reward for the gift type and calls Kill, then
        /// passes the damage on to the base.
        /// </summary>
        public override void Hit(float pDamage)
        {
            Life -= pDamage;
            if (Life <= 0)
            {
                if (giftType == GiftType.gtCoin)
                {
                    // Rolls 100 to 499 coins and shows the amount as floating text at the box.
                    int reward = random.Next(100, 500);
                    theScene.AddCoins(reward);
                    theScene.AddGameObject(theScene.FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(body.Position), reward.ToString()));
                    theScene.GetGift(-2, 0);
                    
                }
                else if (giftType == GiftType.gtHeal)
                {
                    // Healing applies only outside startDefeatMode; otherwise the box still dies
                    // without effect.
                    if (!theScene.startDefeatMode)
                    {
                        // Adds from half of TotalLife up to one less than TotalLife, then caps;
                        // with TotalLife 100 and ActualLife 70, a roll of 60 gives 130, capped to
                        // 100.
                        theScene.player.ActualLife += random.Next((int)(theScene.player.TotalLife / 2), (int)theScene.player.TotalLife);
                        if (theScene.player.ActualLife > theScene.player.TotalLife)
                            theScene.player.ActualLife = theScene.player.TotalLife;
                        // Life bar on a 0 to 200 scale: ActualLife 50 of TotalLife 100 gives 100.
                        theScene.lifeb = (int)((200 * theScene.player.ActualLife) / theScene.player.TotalLife);
                        theScene.GetGift(-1, 0);
                        
                    }
                }
                else if (giftType == GiftType.gtItem)
                {

                    int itemInc = 1;

                    // Rolls 1 to 9; an 8 or 9, two chances in nine, gives two items, otherwise
                    // one.
                    int _rnd = random.Next(1, 10);

                    if (_rnd > 7) { itemInc = 2; } else { itemInc = 1; }

                    theScene.GetGift(giftno, itemInc);
                }
                Kill();
            }
            base.Hit(pDamage);
        }


        /// <summary>
        /// On landing the box dies, and the die animation replaces the gift explosion Kill just
        /// started.
        /// </summary>
        public override void SetObjectOnGround()
        {
            Kill();
            spriteSoldier.PlayAnimation(dieAnimation);
			diecolor = Color.White;
            base.SetObjectOnGround();

        }
        public override void Update(GameTime gameTime)
        {
            // leave at once if the object is nasted
            if (IsNasted) { return; }


            if (!IsDied)
            {

                float timer = (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (hasparachute)
                {


                        // While IsForezen the parachute sinks at 2 display units per second;
                        // otherwise at dropSpeed.
                        if (IsForezen)
                        {
                            bodyPara.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0.0f, 2.0f));
                        }
                        else
                        {
                            bodyPara.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0.0f, dropSpeed));
                        }

                    // The first frame starts the 2-second timer; each time it runs out the sway
                    // direction flips and the timer restarts.
                    if (wait_ParaRotator > 0)
                    {
                        wait_ParaRotator = Math.Max(0, wait_ParaRotator - timer);
                        if (wait_ParaRotator <= 0)
                        {
                            angleIncrementParachute *= -1;
                            wait_ParaRotator = 2f;
                        }
                    }
                    else
                    {
                        wait_ParaRotator = 2f;
                    }

                    bodyPara.Rotation += angleIncrementParachute;

                }
                else
                {
                    // Opens once, in the air, when display Y reaches openparachutePositionY: puts
                    // the parachute 20 display units above the box, enables it and joins the two
                    // bodies with a revolute joint that keeps them from colliding with each other.
                    if (!IsOnGround && isfirstjump && ConvertUnits.ToDisplayUnits(body.Position).Y >= openparachutePositionY)
                    {
                        isfirstjump = false;
                        bodyPara.Position = new Vector2(body.Position.X, body.Position.Y - ConvertUnits.ToSimUnits(20));
                        bodyPara.Enabled = true;
                        joint_parasoldier = JointFactory.CreateRevoluteJoint(theWorld, bodyPara, body, Vector2.Zero);
                        joint_parasoldier.CollideConnected = false;
                        hasparachute = true;
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // leave at once if the object is nasted
            if (IsNasted) { return; }


            // The live parachute is drawn with its body rotation; after a hit its die animation
            // plays at lastParaPosition until complete.
            if (hasparachute)
            {
                spritePara.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(bodyPara.Position), SpriteEffects.None, 1, bodyPara.Rotation, originPara, Color.White);
            }
            else if (isparachutehit && !spritePara.IsAnimationComplete)
            {
                spritePara.Draw(gameTime, spriteBatch, lastParaPosition, SpriteEffects.None, 1.9f, 0, originDie, Color.White);
            }

            // The box is drawn normally while alive, then its death animation with _zoom and
            // originDie; once that completes, IsNasted stops all further updating and drawing.
            if (!IsDied)
                spriteSoldier.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 1, body.Rotation, origin, Color.White);
            else if (!spriteSoldier.IsAnimationComplete)
                spriteSoldier.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, _zoom, 0, originDie, diecolor);
            else
                IsNasted = true;



            base.Draw(gameTime, spriteBatch);
        }

		public override void Deactivate()
		{
			// Physics is released before the base deactivation runs.
			Dispose();
			base.Deactivate();
		}


        /// <summary>
        /// Unsubscribes the handlers and removes the joint and both bodies from the world, nulling
        /// each so a repeat call skips them.
        /// </summary>
        public override void Dispose()
        {
            if (body != null)
                body.OnCollision -= theScene.OnCollision;

            if (bodyPara != null)
            {

                if (joint_parasoldier != null)
                    theWorld.RemoveJoint(joint_parasoldier);
                bodyPara.OnCollision -= theScene.OnCollision;
                theWorld.RemoveBody(bodyPara);
                bodyPara.Dispose();
                bodyPara = null;
            }

            random = null;

            if (body != null)
            {

                theWorld.RemoveBody(body);
                body.Dispose();
                body = null;
            }
            base.Dispose();
        }

    }
}
