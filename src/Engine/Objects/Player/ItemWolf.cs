/*
 * A helper wolf that comes into the scene, hunts grounded soldiers and bites them until the scene
 * leaves the wolf extra mode, then runs off to the right and marks itself nasted. Update moves it
 * horizontally toward aimx at a speed set by action, switches action on arrival, and picks the
 * animation; Draw advances and renders the sprite. CheckEnemies chooses a target and a stop point,
 * and is called at creation and on every frame the wolf is idle or walking. The facing flag sp
 * also sets the direction of movement: None moves right, FlipHorizontally moves left.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using Engine.Objects.Enemies;
using Engine.Sprite;
using Scenes;
using FarseerPhysics;

namespace Engine.Objects.Player
{
    public class ItemWolf : GameObject
    {
        /// <summary>
        /// Kept as a field because AnimationPlayer is a struct, so calls on this field change its
        /// frame state in place, while a copy would not.
        /// </summary>
        AnimationPlayer _sprite;
        private SpriteEffects sp;

        /// <summary>
        /// Target x in display pixels; the wolf stops once it reaches or passes this value while
        /// moving in its current direction.
        /// </summary>
        private int aimx;
        private Soldier targetSoldier;
        private Animation idleAnimation;
        private Animation attackAnimation;
        private Animation walkAnimation;
        private Animation runAnimation;

        private Vector2 origin;
        private bool isexit;
        /// <summary>
        /// Damage dealt per completed attack cycle.
        /// </summary>
        private float damage = 0.5f;
        private enumWolfAction action = enumWolfAction.waRun;
        /// <summary>
        /// Seconds of idling or walking before a new random stroll target is chosen; running and
        /// attacking reset it to 5 on every frame, so it can only run out while idle or walking.
        /// </summary>
        private float idletime = 5;

        public ItemWolf(GameEngine pTheGame, World pWorld, WorldScene pScene, Vector2 pPosition)
            : base(pTheGame, pWorld, pScene)
        {
            Position = pPosition;

            idleAnimation = theGame.engineContent.FindAnimationByID("wolf_idle");
            attackAnimation = theGame.engineContent.FindAnimationByID("wolf_attack");
            walkAnimation = theGame.engineContent.FindAnimationByID("wolf_walk");
            runAnimation = theGame.engineContent.FindAnimationByID("wolf_run");
            // Both components use the texture height because frames are square (frame width equals
            // texture height), so this is the centre of one frame.
            origin = new Vector2(idleAnimation.Texture.Height / 2f, idleAnimation.Texture.Height / 2f);
            _sprite.PlayAnimation(idleAnimation);

            // Spawning at x 100 or more means facing left with a first aim of 450 to 469
            // (Random.Next excludes its upper bound); otherwise the wolf faces right and aims at 0
            // to 29.
            if (Position.X >= 100)
            {
                sp = SpriteEffects.FlipHorizontally;
                aimx = theScene.random.Next(450, 470);
            }
            else
            {
                aimx = theScene.random.Next(00, 30);
            }

            theGame.PlaySound(theScene.snd_wolf, 1f);

            // A grounded soldier found here replaces the spawn aim straight away.
            CheckEnemies();
        }

        /// <summary>
        /// Takes the first live, active, grounded Soldier in the scene's object array, makes it the
        /// target and aims 10 pixels short of its body on the wolf's side. For a soldier at x 200
        /// and a wolf at 300, the wolf faces left and aims at 210. Returns on the first match; if
        /// none matches, target, aim and action stay as they were.
        /// </summary>
        private void CheckEnemies()
        {
            for (int i = 0; i < theScene.gameObject.Length; i++)
            {
                if (theScene.gameObject[i] != null)
                {
                    if (theScene.gameObject[i].IsActive)
                    {
                        GameObject o = theScene.gameObject[i];
                        if ((!o.IsNasted)&& (!o.IsDied))
                        {
                            if (o is Soldier)
                            {
                                Soldier s = o as Soldier;
                                if ((!s.IsDied) && (s.IsOnGround))
                                {
                                    // The body position is in physics units, so it is converted to
                                    // display pixels before it is compared with Position.
                                    aimx = (int)ConvertUnits.ToDisplayUnits(s.body.Position.X);
                                    if (aimx <= Position.X)
                                    {
                                        sp = SpriteEffects.FlipHorizontally;
                                        aimx += 10;
                                    }
                                    else
                                    {
                                        sp = SpriteEffects.None;
                                        aimx += -10;
                                    }
                                    targetSoldier = s;
                                    action = enumWolfAction.waRun;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (!IsNasted)
            {
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Runs once, when the scene leaves the wolf mode: the wolf heads right toward x
                // 500. Only the rightward run branch checks isexit, so that branch is where the
                // wolf removes itself.
                if ((!isexit) && (theScene.activeExtraMode != ExtraMode.emWolf))
                {
                    isexit = true;
                    action = enumWolfAction.waRun;
                    sp = SpriteEffects.None;
                    aimx = 500;
                }

                if (!isexit)
                {
                    // The countdown is skipped while exiting, so an exiting wolf is never sent on
                    // a new stroll.
                    if (idletime>0)
                    {
                        idletime=Math.Max(0f,idletime-elapsed);
                        if (idletime <= 0)
                        {
                            idletime = 5;
                            // New stroll target between 40 and 399, offset 10 pixels toward the
                            // wolf in the same way as a soldier target.
                            aimx = theScene.random.Next(40, 400);
                            if (aimx <= Position.X)
                            {
                                sp = SpriteEffects.FlipHorizontally;
                                aimx += 10;
                            }
                            else
                            {
                                sp = SpriteEffects.None;
                                aimx += -10;
                            }
                            action = enumWolfAction.waWalk;
                        }
                    }
                }

                // Running moves at 90 pixels per second and walking at 20; on arrival the wolf
                // attacks if it has a target and idles otherwise.
                if (action == enumWolfAction.waRun)
                {
                    if (sp == SpriteEffects.None)
                    {
                        Position += new Vector2(90 * elapsed, 0);
                        if (Position.X >= aimx)
                        {
                            if ((isexit))
                            {
                                IsNasted=true;
                                return;
                            }
                            else
                            {
                                if (targetSoldier != null)
                                {
                                    action = enumWolfAction.waAttack;
                                }
                                else
                                {
                                    action = enumWolfAction.waIdle;
                                }
                            }
                        }
                    }
                    else
                    {
                        Position += new Vector2(-90 * elapsed, 0);
                        if (Position.X <= aimx)
                        {
                            if (targetSoldier != null)
                            {
                                action = enumWolfAction.waAttack;
                            }
                            else
                            {
                                action = enumWolfAction.waIdle;
                            }
                        }
                    }
                }
                else if (action == enumWolfAction.waWalk)
                {
                    if (sp == SpriteEffects.None)
                    {
                        Position += new Vector2(20 * elapsed, 0);
                        if (Position.X >= aimx)
                        {
                            if (targetSoldier != null)
                            {
                                action = enumWolfAction.waAttack;
                            }
                            else
                            {
                                action = enumWolfAction.waIdle;
                            }
                        }
                    }
                   else
                    {
                        Position += new Vector2(-20 * elapsed, 0);
                        if (Position.X <= aimx)
                        {
                            if (targetSoldier != null)
                            {
                                action = enumWolfAction.waAttack;
                            }
                            else
                            {
                                action = enumWolfAction.waIdle;
                            }
                        }
                    }
                }


                // PlayAnimation returns early when the same animation is already set, so calling
                // it on every frame does not restart it.
                if(action==enumWolfAction.waIdle)
                {
                    _sprite.PlayAnimation(idleAnimation);
                    // Idle and walking wolves look for a soldier on every frame and switch to
                    // running as soon as one is found.
                    CheckEnemies();
                }
                if(action==enumWolfAction.waRun)
                {
                    idletime = 5;
                  _sprite.PlayAnimation(runAnimation);  
                }
                if (action == enumWolfAction.waWalk)
                {
                    _sprite.PlayAnimation(walkAnimation);
                    CheckEnemies();
                }
                if (action == enumWolfAction.waAttack)
                {
                    idletime = 5;
                    _sprite.PlayAnimation(attackAnimation);
                    // IsAnimationComplete is only set by AnimationPlayer.Draw, when a non-looping
                    // animation reaches its last frame. A bite therefore lands in the Update after
                    // the last frame is drawn, and rewinding the frame index starts the next bite
                    // cycle.
                    if(_sprite.IsAnimationComplete)
                    {
                        theGame.StopSound(theScene.snd_wolfattack);
                        theGame.PlaySound(theScene.snd_wolfattack, 1f);
                        if (targetSoldier != null)
                        {
                            if ((!targetSoldier.IsDied) && (!targetSoldier.IsNasted))
                            {
                                targetSoldier.Hit(damage);
                            }
                        }
                        _sprite.FrameIndex = 0;
                        _sprite.IsAnimationComplete = false;
                    }
                    // A missing, dead or removed target ends the attack; the idle state then lets
                    // CheckEnemies pick a new target on the next frame.
                    if (targetSoldier == null)
                     {
                        _sprite.FrameIndex = 0;
                        _sprite.IsAnimationComplete = false;
                        action = enumWolfAction.waIdle;
                     }
                 else
                   {
                    if ((targetSoldier.IsDied) || (targetSoldier.IsNasted))
                    {
                        _sprite.FrameIndex = 0;
                        _sprite.IsAnimationComplete = false;
                        action = enumWolfAction.waIdle;
                        targetSoldier = null;

                    }
                  }
                }
            }
        }

        public override void Deactivate()
        {
            this.Dispose();
            base.Deactivate();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!IsNasted)
            {
                // Drawn at 0.6 scale around the frame centre and flipped according to sp.
                _sprite.Draw(gameTime, spriteBatch, Position, sp, 0.6f, 0, origin, Color.White);
            }
        }
    }
}
