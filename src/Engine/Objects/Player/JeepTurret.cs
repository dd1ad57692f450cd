/*
 * Gun mounted on an ItemJeep, combining fire-rate, magazine and reload timers with fixed pools of
 * bullets and spent casings. The constructor picks the turret's data, sound, animations and
 * textures from its index, and prebuilds 12 bullets and, for some turrets, 12 casings. Fire checks
 * the ammunition amount and the reload and delay timers. It then reuses the first inactive bullet
 * (two for double-fire turrets) and the first inactive casing, advances the shot count, and starts
 * a reload when the magazine is spent. Update counts both timers down and advances live bullets
 * and casings, and Draw layers bullets, the turret sprite and casings.
 */
using System;
using System.Collections.Generic;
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

using Scenes;

namespace Engine.Objects.Player
{
    /// <summary>
    /// ItemJeep 포탑을 정의한다.
    /// </summary>
    public class JeepTurret
    {

        GameEngine theGame;
        WorldScene theScene;
        World world;

        ItemJeep player;

        /// <summary>
        /// Data for this gun, taken from PlayerData.Turrets by the constructor's index; it supplies
        /// damage, speed, magazine size, reload time and ammunition amount.
        /// </summary>
        public TurretData turret;

        Animation idleAnimation;
        Animation fireAnimation;
        AnimationPlayer sprite;

        /// <summary>
        /// Fixed pool of 12 bullets; Fire reuses inactive entries, so at most 12 can be in flight.
        /// </summary>
        List<Bullet> bullets = new List<Bullet>();
        /// <summary>
        /// Holds either 12 casings or none, depending on the turret index; Update relies on that
        /// count.
        /// </summary>
        List<Casing> casings = new List<Casing>();
        
        Vector2 pos_turret;
        /// <summary>
        /// Minimum seconds between shots; Fire copies it into fireWaitTime, and the fire
        /// animation's frame time is a quarter of it.
        /// </summary>
        float fireratetime = 0.2f;
		
        /// <summary>
        /// Shots fired since the last reload finished; compared with turret.FireCount to start a
        /// reload.
        /// </summary>
        public int _firecnt;
        bool _isdoublefire;
        float fireWaitTime;
        /// <summary>
        /// Seconds left in the current reload; while it is above 0, Fire does nothing.
        /// </summary>
        float fireReloadTime;
        
        SoundEffectInstance snd;
        
        public ItemJeep Player
        {
            get { return player; }
        }
                
        public JeepTurret(GameEngine pTheGame, World pWorld, WorldScene pTheScene, ItemJeep pPlayer, int pTurret)
        {
            theGame = pTheGame;
            world = pWorld;
            theScene = pTheScene;

            player = pPlayer;

            turret = theGame.PlayerData.Turrets[pTurret];


            // The sound follows TurretNo: 1 to 3 get their own effect, 4, 7 and 8 share snd_gun4,
            // and every other number uses snd_gun5.
            if (turret.TurretNo==1)
                snd = theGame.engineContent.FindSoundById("snd_gun1").SoundEffect.CreateInstance();
            else if (turret.TurretNo == 2)
                snd = theGame.engineContent.FindSoundById("snd_gun2").SoundEffect.CreateInstance();
            else if (turret.TurretNo == 3)
                snd = theGame.engineContent.FindSoundById("snd_gun3").SoundEffect.CreateInstance();
            else if (turret.TurretNo == 4)
                snd = theGame.engineContent.FindSoundById("snd_gun4").SoundEffect.CreateInstance();
            else if (turret.TurretNo == 7 || turret.TurretNo == 8)
                snd = theGame.engineContent.FindSoundById("snd_gun4").SoundEffect.CreateInstance();
            else
                snd = theGame.engineContent.FindSoundById("snd_gun5").SoundEffect.CreateInstance();

            // Turrets 2, 6 and 8 fire a pair of side-by-side bullets per shot.
            if (turret.TurretNo == 2 || turret.TurretNo == 6|| turret.TurretNo == 8)
                _isdoublefire = true;

            pos_turret = new Vector2(-16, -14);

            // Asset names use the one-based index, so pTurret 0 loads turret_1_idle and
            // turret_1_fire.
            idleAnimation = theGame.engineContent.FindAnimationByID("turret_" + (pTurret + 1).ToString() + "_idle");
            // Non-looping, with each frame lasting 0.2 / 4 = 0.05 seconds.
            fireAnimation = new Animation(theGame.engineContent.FindTexureByID("turret_" + (pTurret + 1).ToString() + "_fire"), fireratetime / 4.0f, false);
            sprite.PlayAnimation(idleAnimation);

            // Bullet art set by index: 0–2 use set 1, 3–5 set 2, 6–7 set 3, and higher indices
            // fall back to set 1; index 3 is then overridden to the fire set.
            string texurename = "1";
            if (pTurret <= 2)
            {
                texurename = "1";
            }
            else if (pTurret <= 5)
            {
                texurename = "2";
            }
            else if (pTurret <= 7)
            {
                texurename = "3";
            }

            if(pTurret == 3)
            {
                texurename = "fire";
            }

            //총알 리스트 생성
            for (int i = 0; i < 12; i++)
            {
                bullets.Add(new Bullet(pTheGame, pWorld, theScene, turret.Damage, "bullet_" + texurename, "bulletp_" + texurename));
            }
            
            //총알 껍데기 리스트 생성
            if (pTurret <= 5 && pTurret != 3)
            {
                // Casings are built only for indices 0 to 5 other than 3; the other turrets keep
                // an empty list.
                for (int i = 0; i < 12; i++)
                {
                    casings.Add(new Casing(pTheGame, pWorld, null, "bullet_" + texurename));
                }
            }
        }
        
        /// <summary>
        /// Disposes every pooled body and the sound instance and nulls both lists, so the turret
        /// cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < bullets.Count; i++)
            {
                bullets[i].Dispose();
                bullets[i] = null;
            }

            bullets.Clear();
            bullets = null;
            
            for (int i = 0; i < casings.Count; i++)
            {
                casings[i].Dispose();
                casings[i] = null;
            }

            casings.Clear();
            casings = null;
            snd.Dispose();
        }

        /// <summary>
        /// Returns to the idle animation and clears the shot delay; the shot count and any reload
        /// in progress are kept.
        /// </summary>
        public void StopFire()
        {
            sprite.PlayAnimation(idleAnimation);
            fireWaitTime = 0;
        }

        /// <summary>
        /// 포탑에서 총을 발사한다.
        /// </summary>
        public void Fire()
        {
        	// Muzzle point: the vehicle body's position in pixels, moved 5 right and 34 up.
        	Vector2 pos = ConvertUnits.ToDisplayUnits (player.body.Position);
			pos = new Vector2 (pos.X + 5, pos.Y - 34);
			// -π/2, straight up the screen; this matches the rotation every Bullet is fired with.
			float angle = (float)Math.Atan2 (-40, 0);

            // An Amount above -1 and at most 0 blocks firing; -1 and below, or any positive value,
            // passes. Fire itself never changes Amount.
            if (turret.Amount > -1 && turret.Amount <= 0)
                return;

            //터렛 쿨다운 상태
            if (fireReloadTime > 0)
            {
                return;
            }

            //터렛 딜레이 상태
            if (fireWaitTime > 0)
            {
                return;
            }

            //장탄 수 초과
            if (_firecnt >= turret.FireCount)
            {
                // The magazine is already spent with no reload pending, so a 0.1 second reload is
                // scheduled, after which Update resets the count.
                fireReloadTime = 0.1f;
                return;
            }

            // The delay and reload checks sit before this loop, so both bullets of a double-fire
            // pair leave in the same call.
            int _count = 1;
            if (_isdoublefire)
                _count = 2;

            Vector2 bulletpos;

            for (int _fire = 0; _fire < _count; _fire++)
            {
                if (turret.Amount == 0)
                    return;

                // Takes the first inactive bullet; if all 12 are alive, this pass fires nothing
                // and changes no timer.
                for (int i = 0; i < bullets.Count; i++)
                {
                    if (bullets[i].IsAlive == false)
                    {
						// Unit vector (0, -1) converted to simulation units; it serves as both the
						// impulse direction and the basis of the spawn offset.
						Vector2 bullet_direction = ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)));
                        
						bulletpos = pos + (bullet_direction * 2);
                        if (_isdoublefire)
                        {
							
                            // Per-turret side offsets, converted back to pixels and doubled.
                            // Because the conversions cancel, TurretNo 2 spawns at pos + (-2, -2)
                            // and then pos + (6, -2); 6 at (-4.4, -2) and (5.6, -2); 8 at (-6.4,
                            // -2) and (6.4, -2).
                            if (turret.TurretNo == 2)
                            {                                
                                if (_fire == 0)
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(-1, 0)) + bullet_direction) * 2;
                                }
                                else
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(3, 0)) + bullet_direction) * 2;
                                }
                            }
                            else if (turret.TurretNo == 6)
                            {                                
                                if (_fire == 0)
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(-2.2f, 0)) + bullet_direction) * 2;
                                }
                                else
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(2.8f, 0)) + bullet_direction) * 2;
                                }
                            }
                            else if (turret.TurretNo == 8)
                            {
                                if (_fire == 0)
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(-3.2f, 0)) + bullet_direction) * 2;
                                }
                                else
                                {
                                    bulletpos = pos + ConvertUnits.ToDisplayUnits(ConvertUnits.ToSimUnits(new Vector2(3.2f, 0)) + bullet_direction) * 2;
                                }
                            }
                        }

                        // Impulse strength is the turret's FireSpeed plus 30, converted inside
                        // Bullet.Fire.
                        bullets[i].Fire(turret.FireSpeed + 30, bullet_direction, bulletpos);

                        // The same sound instance is stopped and replayed for every shot.
                        theGame.StopSound(snd);
                        theGame.PlaySound(snd, 1.0f);

                        //발사시 껍데기 버리고
                        if (turret.TurretNo < 7 && turret.TurretNo != 4)
                        {
                            // Ejects one shell from the first inactive casing for TurretNo below 7
                            // other than 4; with an empty pool, the loop does nothing.
                            for (int _cas = 0; _cas < casings.Count; _cas++)
                            {
                                if (casings[_cas].IsAlive == false)
                                {
                                    casings[_cas].Fire(bullet_direction, bulletpos);
                                    break;
                                }
                            }
                        }

                        // Starts the shot delay that Update counts down; until it reaches 0, Fire
                        // returns early.
                        fireWaitTime = fireratetime;

                        // When this shot empties the magazine, the reload sound plays and the full
                        // ReloadTime begins; for example, FireCount 10 means the tenth shot starts
                        // the reload.
                        _firecnt++;
                        if (_firecnt >= turret.FireCount)
                        {
                            //재장탄 소리
                            theGame.PlaySound(theScene.snd_reload, 0.4f);
                            fireReloadTime = turret.ReloadTime;
                        }

                        //발사시 애니메이션
                        sprite.PlayAnimation(fireAnimation);
                        
                        // A fire animation still running is left to continue; once finished, its
                        // frame and completion flag are reset so it plays again. Both paths leave
                        // the bullet search.
                        if (sprite.IsAnimationComplete == false)
                        {
                            break;
                        }
                        
                        sprite.FrameIndex = 0;
                        sprite.IsAnimationComplete = false;

                        break;
                    }
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            float Elaspedtime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            //재장탄시
            if (fireReloadTime > 0)
            {
                // Reload counts down first; when it ends it also clears the delay and the shot
                // count, so the delay block below is skipped that frame.
                fireReloadTime = Math.Max(0.0f, fireReloadTime - Elaspedtime);
                if (fireReloadTime <= 0)
                {
                    fireReloadTime = 0;
                    fireWaitTime = 0;
                    _firecnt = 0;
                }
            }
            //발사딜레이대기시
            if (fireWaitTime > 0)
            {
                fireWaitTime = Math.Max(0.0f, fireWaitTime - Elaspedtime);
                if (fireWaitTime <= 0)
                {
                    // When the shot delay runs out, the turret returns to its idle animation.
                    sprite.PlayAnimation(idleAnimation);
                    fireWaitTime = 0;
                }
            }


            // Casings share this index loop; the Count == 12 test skips them when the turret built
            // none and keeps casings[i] in range.
            for (int i = 0; i < bullets.Count; i++)
            {
                if (bullets[i].IsAlive)
                {
                    bullets[i].Update(gameTime);
                }
                //총 쏘고나서 총알껍데기 update
                if (casings.Count == 12 && casings[i].IsAlive)
                {
                    casings[i].Update(gameTime);
                }
            }
        }
		
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 pos = ConvertUnits.ToDisplayUnits(player.body.Position);

            for (int i = 0; i < bullets.Count; i++)
            {
                if (bullets[i].IsAlive)
                {
                    bullets[i].Draw(gameTime, spriteBatch);
                }
            }

            // Layering: bullets first, then the turret sprite at pos + pos_turret rotated -1.6
            // radians, then casings on top.
            sprite.Draw(gameTime, spriteBatch, pos + pos_turret, SpriteEffects.None, 1.0f, -1.6f, Vector2.Zero, Color.White);

            for (int i = 0; i < casings.Count; i++)
            {
                if (casings[i].IsAlive)
                {
                    casings[i].Draw(gameTime, spriteBatch);
                }
            }

        }
		
    }
}
