/*
 * Runs one tank turret: a firing cycle with a delay between shots, a magazine count and a reload,
 * over a fixed pool of bullets and ejected casings. The constructor reads the turret's data by
 * index, picks its firing sound, its placement on the tank and its animations, and builds 12
 * bullets and, for some turrets, 12 casings. Fire picks the first bullet that is not alive (and a
 * casing), then sets fireWaitTime, counts the shot and may start a reload; Update counts those
 * timers down and moves the live bullets and casings. Player calls Update and Draw only on its
 * active turret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Engine.Sprite;

using Engine.Objects.Player;

using Scenes;
using Microsoft.Xna.Framework.Audio;

namespace Engine.Objects.Player
{
    /// <summary>
    /// Turret.
    /// </summary>
    public class Turret
    {
        #region Private

        /// <summary>
        /// Game reference, used for player data, content lookups and playing sounds.
        /// </summary>
        private GameEngine theGame;

        /// <summary>
        /// Scene reference, used for the shared reload sound and passed to each bullet.
        /// </summary>
        private WorldScene theScene;

        /// <summary>
        /// Reference to the world.
        /// </summary>
        private FarseerPhysics.Dynamics.World world;

        /// <summary>
        /// The owning tank; its Position and TankNo place the turret and its shots.
        /// </summary>
        private Player player;

        /// <summary>
        /// Turret.
        /// </summary>
        public TurretData turret;
        /// <summary>
        /// List of Bullets images..
        /// </summary>
        private List<Bullet> bullets = new List<Bullet>();
        /// <summary>
        /// List of Casings images..
        /// </summary>
        private List<Casing> casings = new List<Casing>();
        /// <summary>
        /// Turret idle animation.
        /// </summary>
        private Animation idleAnimation;
        /// <summary>
        /// Turret fire animation.
        /// </summary>
        private Animation fireAnimation;
        /// <summary>
        /// Image..
        /// </summary>
        private AnimationPlayer sprite;
        /// <summary>
        /// Turret relative to player screen position.
        /// </summary>
        private Vector2 pos_turret;
        /// <summary>
        /// Timeout of reload juyst complete.
        /// </summary>
        public int _firecnt;
        /// <summary>
        /// Flag para saber si la torreta es de doble disparo.
        /// </summary>
        private bool _isdoublefire;
        /// <summary>
        /// Wait time. Time to can fire a bullet. Fire force.
        /// </summary>
        private float fireWaitTime;
        /// <summary>
        /// Wait time. Time to can fire again. Reloaded...
        /// </summary>
        private float fireReloadTime;
        /// <summary>
        /// This turret's own sound instance; Fire stops it and plays it again so rapid shots
        /// retrigger, and Dispose frees it.
        /// </summary>
        private SoundEffectInstance snd;
        #endregion

        #region Public

        /// <summary>
        /// Returns the player of turret.
        /// </summary>
        public Player Player { get { return player; } }

        #endregion

        /// <summary>
        /// Initialisation.
        /// </summary>
        public Turret(GameEngine pTheGame, FarseerPhysics.Dynamics.World pWorld, WorldScene pTheScene, Player pPlayer, int pTurret)
        {
            // The turret data is read by the index pTurret, while the sound and double-fire
            // choices below use TurretNo from that data.
            theGame = pTheGame;
            world = pWorld;
            theScene = pTheScene;
            player = pPlayer;
            turret = theGame.PlayerData.Turrets[pTurret];

            // TurretNo 1 to 4 map to snd_gun1 to snd_gun4, 7 and 8 share snd_gun4, and every other
            // number uses snd_gun5.
            if (turret.TurretNo == 1)
            {
                snd = theGame.engineContent.FindSoundById("snd_gun1").SoundEffect.CreateInstance();
            }
            else if (turret.TurretNo == 2)
            {
                snd = theGame.engineContent.FindSoundById("snd_gun2").SoundEffect.CreateInstance();
            }
            else if (turret.TurretNo == 3)
            {
                snd = theGame.engineContent.FindSoundById("snd_gun3").SoundEffect.CreateInstance();
            }
            else if (turret.TurretNo == 4)
            {
                snd = theGame.engineContent.FindSoundById("snd_gun4").SoundEffect.CreateInstance();
            }
            else if (turret.TurretNo == 7 || turret.TurretNo == 8)
            {
                snd = theGame.engineContent.FindSoundById("snd_gun4").SoundEffect.CreateInstance();
            }
            else
            {
                snd = theGame.engineContent.FindSoundById("snd_gun5").SoundEffect.CreateInstance();
            }

            // Turrets 2, 6 and 8 fire two bullets on each shot, from side-by-side barrels.
            if (turret.TurretNo == 2 || turret.TurretNo == 6 || turret.TurretNo == 8) { _isdoublefire = true; }
            
            // Turret offset from the chassis centre: (-8, -18) for tanks 1 and 4, and (-14, -18)
            // for tanks 2, 3 and 5; any other TankNo leaves it at zero.
            if (player.Tank.TankNo == 1) { pos_turret = new Vector2(8 - 16, 36 - 54); }
            else if (player.Tank.TankNo == 2) { pos_turret = new Vector2(14 - 28, 36 - 54); }
            else if (player.Tank.TankNo == 3) { pos_turret = new Vector2(14 - 28, 36 - 54); }
            else if (player.Tank.TankNo == 4) { pos_turret = new Vector2(8 - 16, 36 - 54); }
            else if (player.Tank.TankNo == 5) { pos_turret = new Vector2(14 - 28, 36 - 54); }
            
            // Turrets animations
            idleAnimation = theGame.engineContent.FindAnimationByID("turret_" + (pTurret + 1).ToString() + "_idle");
            
            // The fire animation is built directly from its texture, with FireRateTime / 4 as its
            // timing value, so that it matches the turret's rate of fire.
            fireAnimation = new Animation(theGame.engineContent.FindTexureByID("turret_" + (pTurret + 1).ToString() + "_fire"),
                turret.FireRateTime / 4.0f, false);

            // The turret starts out showing its idle animation.
            sprite.PlayAnimation(idleAnimation);

            // Create list of Bullets
            string p_bt="1";
            // Chooses the bullet image suffix from the index: 0–2 give "1", 4–5 give "2", 6–7 give
            // "3", 8 and above keep "1", and index 3 uses "fire". For example, index 4 loads
            // "bullet_2" and "bulletp_2".
            if (pTurret <= 2) {p_bt = "1";}
            else if (pTurret <= 5) {p_bt = "2";}
            else if (pTurret <= 7) {p_bt = "3";}  
            if(pTurret==3) {p_bt="fire";}
            // The pool is fixed at 12 bullets; once all are alive, Fire can launch nothing more
            // until one dies.
            for (int i = 0; i < 12; i++)
            { bullets.Add(new Bullet(pTheGame, pWorld, theScene, turret.Damage, "bullet_" + p_bt,"bulletp_"+p_bt)); }
            // Create list of Casings (Only for turrets 1, 2, 3, 5 and 6).
            if (pTurret <= 5 && pTurret != 3)
            {
                // The casings pool matches the bullet pool's 12 entries; Update relies on this
                // when it indexes casings by bullet index.
                for (int i = 0; i < 12; i++)
                { casings.Add(new Casing(pTheGame, pWorld, this, "bullet_"+p_bt)); }
            }
        }

        /// <summary>
        /// Dispose turrte.
        /// </summary>
        public void Dispose()
        {
            // Disposes every pooled bullet and casing, clears both lists and frees the sound; the
            // turret cannot be updated or drawn afterwards.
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
        /// Stop fire.
        /// </summary>
        public void StopFire()
        {
            // Only the rate delay is cleared, so the next Fire is not held back; a reload in
            // progress and the shot count are kept.
            sprite.PlayAnimation(idleAnimation);
            fireWaitTime = 0f;
        }
        /// <summary>
        /// Fire!
        /// </summary>
        public void Fire()
        {
            // Muzzle position: tanks 1 and 4 use (+5, -34), and tanks 2, 3 and 5 use (-1, -34),
            // from the chassis centre.
            Vector2 p_pos = player.Position;
            if (player.Tank.TankNo == 1) { p_pos = new Vector2(p_pos.X + 5, p_pos.Y - 34); }
            else if (player.Tank.TankNo == 2) { p_pos = new Vector2(p_pos.X - 1, p_pos.Y - 34); }
            else if (player.Tank.TankNo == 3) { p_pos = new Vector2(p_pos.X - 1, p_pos.Y - 34); }
            else if (player.Tank.TankNo == 4) { p_pos = new Vector2(p_pos.X + 5, p_pos.Y - 34); }
            else if (player.Tank.TankNo == 5) { p_pos = new Vector2(p_pos.X - 1, p_pos.Y - 34); }

            // atan2(-40, 0) is -π/2, so every shot goes straight up the screen, with direction (0,
            // -1).
            float p_angle = (float)Math.Atan2((-40), (0));
            // An Amount of -1 means unlimited ammunition; an Amount of 0 blocks firing.
            if ((turret.Amount > -1) && (turret.Amount <= 0))
            {
                return;
            }
            // The checks run in this order: ammo, reload, delay between shots, and then whether
            // the magazine is used up, which starts the reload.
            if (fireReloadTime > 0)
            {
                return;
            }
            if (fireWaitTime > 0)
            {
                return;
            }
            if (_firecnt >= turret.FireCount)
            {
                fireReloadTime = turret.ReloadTime;
                return;
            }

            // A double-fire turret launches two bullets in one call; both count toward _firecnt
            // and Amount.
            int p_cntfire = 1;
            if (_isdoublefire)
            {
                p_cntfire = 2;
            }

            for (int p = 0; p < p_cntfire; p++)
            {
                // Ammunition can run out between the two shots of a double fire, and then the
                // second is skipped.
                if (turret.Amount == 0)
                {
                    return;
                }
                // Takes the first bullet that is not alive; if all 12 are in flight, this shot is
                // silently dropped.
                for (int i = 0; i < bullets.Count; i++)
                {
                    if (!bullets[i].IsAlive)
                    {
                        // Unit direction (0, -1) scaled into simulation units; it sets the
                        // bullet's direction and a small forward offset.
                        Vector2 p_velocity = ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(p_angle),
                            (float)Math.Sin(p_angle)));
                        Vector2 p_positionBullet = p_pos + (p_velocity * 2f);
                        if (_isdoublefire)
                        {
                            if (turret.TurretNo == 2)
                            {
                                // Each barrel is placed by adding a sideways offset before scaling
                                // by 2; for turret 2 this gives muzzle offsets of (-2, -2) and (6,
                                // -2) pixels, for turret 6 (-4.4, -2) and (5.6, -2), and for
                                // turret 8 (-6.4, -2) and (6.4, -2).
                                if (p == 0) { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(-1, 0)) + (p_velocity)) * 2f)); }
                                else { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(3, 0)) + (p_velocity)) * 2f)); }
                            }
                            else if (turret.TurretNo == 6)
                            {
                                if (p == 0) { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(-2.2f, 0)) + (p_velocity)) * 2f)); }
                                else { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(2.8f, 0)) + (p_velocity)) * 2f)); }
                            }
                            else if (turret.TurretNo == 8)
                            {
                                if (p == 0) { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(-3.2f, 0)) + (p_velocity)) * 2f)); }
                                else { p_positionBullet = p_pos + (ConvertUnits.ToDisplayUnits((ConvertUnits.ToSimUnits(new Vector2(3.2f, 0)) + (p_velocity)) * 2f)); }
                            }
                        }
                        // The bullet speed is the turret's FireSpeed plus 30.
                        bullets[i].Fire(turret.FireSpeed + 30f, p_velocity, p_positionBullet);
                        theGame.StopSound(snd);
                        theGame.PlaySound(snd, 1.0f);
                        // Casings are ejected only for TurretNo below 7, and not for 4; a turret
                        // with no casing pool finds none to eject.
                        if (turret.TurretNo < 7 && turret.TurretNo != 4)
                        {
                            for (int j = 0; j < casings.Count; j++)
                            {
                                if (!casings[j].IsAlive)
                                {
                                    casings[j].Fire(p_velocity, p_positionBullet);
                                    break;
                                }
                            }
                        }
                        
                        // Starts the delay between shots; Update counts it down and then goes back
                        // to the idle animation.
                        fireWaitTime = turret.FireRateTime;
                        _firecnt++;
                        // The -1 value stays unchanged, so unlimited turrets never run out.
                        if (turret.Amount > -1)
                        {
                            turret.Amount--;
                        }
                        // Emptying the magazine plays the reload sound at 0.4 volume and starts
                        // the reload; for example, with FireCount 6, the sixth shot triggers it.
                        if (_firecnt >= turret.FireCount)
                        {
                            theGame.PlaySound(theScene.snd_reload, 0.4f);
                            fireReloadTime = turret.ReloadTime;
                        }
                        
                        // If the fire animation has already finished, it is rewound so that every
                        // shot plays it again.
                        sprite.PlayAnimation(fireAnimation);
                        if (sprite.IsAnimationComplete)
                        {
                            sprite.FrameIndex = 0;
                            sprite.IsAnimationComplete = false;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="gameTime">gameTime.</param>
        public void Update(GameTime gameTime)
        {
            // Frame time in seconds, used by both countdowns.
            float p_seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // When the reload ends, the magazine count and the shot delay reset, so a full
            // magazine can be fired again at once.
            if (fireReloadTime > 0f)
            {
                fireReloadTime = Math.Max(0f, fireReloadTime - p_seconds);
                // Just complete reload...
                if (fireReloadTime <= 0)
                {
                    fireReloadTime = 0f;
                    fireWaitTime = 0f;
                    _firecnt = 0;
                }
            }
            // When the shot delay runs out, the turret goes back to idle; for example, with
            // FireRateTime 0.2, idle returns 0.2 seconds after the last shot.
            if (fireWaitTime > 0f)
            {
                fireWaitTime = Math.Max(0f, fireWaitTime - p_seconds);
                // Just recover it.
                if (fireWaitTime <= 0)
                {
                    sprite.PlayAnimation(idleAnimation);
                    fireWaitTime = 0f;
                }
            }

            // Only live bullets are updated; the same index updates the matching casing whenever
            // the casing pool is full.
            for (int i = 0; i < bullets.Count; i++)
            {
                if (bullets[i].IsAlive)
                {
                    bullets[i].Update(gameTime);
                }
                if (casings.Count == 12)
                {
                    if (casings[i].IsAlive)
                    {
                        casings[i].Update(gameTime);
                    }
                }
            }
        }

        /// <summary>
        /// Draw.
        /// </summary>
        /// <param name="gameTime">gameTime.</param>
        /// <param name="spriteBatch">Spritebatch.</param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Bullets are drawn first, under the turret, and casings are drawn last, on top of it.
            Vector2 p_pos = player.Position;
            
            for (int i = 0; i < bullets.Count; i++)
            {
                if (bullets[i].IsAlive)
                {
                    bullets[i].Draw(gameTime, spriteBatch);
                }
            }
                        
            // The turret image is drawn at its offset from the tank, rotated -1.6 radians, close
            // to a quarter turn, to point upward.
            sprite.Draw(gameTime, spriteBatch, p_pos + pos_turret, SpriteEffects.None, 1f, -1.6f, Vector2.Zero, Color.White);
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
