/*
 * Runs a ground mine at a fixed position. Until triggered, each Update scans the scene's objects
 * for living soldiers on the ground whose 32 by 32 box overlaps a small strip at the mine; any
 * match starts a 2.5-second fuse. When the fuse runs out, the mine plays its explosion and sound
 * and hits each soldier collected in that scan. Draw shows the mine at Position and the explosion
 * at a fixed offset, and sets IsNasted when the explosion ends.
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
    public class ItemMine : GameObject
    {
        /// <summary>
        /// Soldiers caught by the triggering scan; only these take damage when the fuse ends,
        /// wherever they are by then.
        /// </summary>
        List<Enemies.Soldier> lst = new List<Enemies.Soldier>();
        private AnimationPlayer sprite;
        private float damage = 1;
        private bool _iscollisioned;
        private bool _isbomb = false;
        private Vector2 origin;
        /// <summary>
        /// Fuse seconds left; 0 both before triggering and after the explosion.
        /// </summary>
        private float minetriggerTime = 0;

		public ItemMine(GameEngine pTheGame, World pWorld, WorldScene pScene, Vector2 pPosition)
            : base(pTheGame, pWorld, pScene)
        {
            Position = pPosition;
            sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("mine"),false);
            // The origin uses the texture height for both axes.
            origin = new Vector2(sprite.Animation.Texture.Height / 2.0f, sprite.Animation.Texture.Height / 2.0f);
        }
        public override void Update(GameTime gameTime)
        {
            float timer = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // While the fuse runs it counts down; at 0, frame and completion are reset so the
            // explosion starts from its first frame.
            if (minetriggerTime > 0)
            {
                minetriggerTime = Math.Max(0, minetriggerTime - timer);
                if (minetriggerTime <= 0)
                {
                    _isbomb = true;
                    minetriggerTime = 0;
                    sprite.FrameIndex = 0;
                    sprite.IsAnimationComplete = false;
                    sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("mineexplosion"));
                    origin = new Vector2(sprite.Animation.Texture.Height / 2.0f, sprite.Animation.Texture.Height / 2.0f);
                    theGame.StopSound(theScene.snd_bomb);
                    theGame.PlaySound(theScene.snd_bomb, 1f);
                    // Each collected soldier takes damage 1 once.
                    for (int i = 0; i < lst.Count; i++)
                    {
                        lst[i].Hit(damage);
                    }
                }
            }
            else if (!_iscollisioned)
            {
                for (int j = 0; j < theScene.gameObject.Length; j++)
                {
                    if (theScene.gameObject[j] != null)
                    {
                        GameObject pGameObject = theScene.gameObject[j];
                        if (!pGameObject.IsNasted)
                        {
                            if (pGameObject is Enemies.Soldier && !(pGameObject as Enemies.Soldier).IsDied && (pGameObject as Enemies.Soldier).IsOnGround)
                            {
                                Enemies.Soldier pSoldier = (Enemies.Soldier)pGameObject;
                                // The trigger strip is 24 wide and 10 high at display Y 590,
                                // whatever Position.Y is; a mine at X 300 covers 288 to 312 by 590
                                // to 600, and a soldier centred at (310, 580) covers 294 to 326 by
                                // 564 to 596, so they overlap.
                                Rectangle pmine = new Rectangle((int)Position.X - 12, 590, 24, 10);
								Rectangle psol = new Rectangle((int)ConvertUnits.ToDisplayUnits(pSoldier.body.Position.X) - 16,
										(int)ConvertUnits.ToDisplayUnits(pSoldier.body.Position.Y) - 16, 32, 32);
                                if (pmine.Intersects(psol))
                                {
                                    lst.Add(pSoldier);
                                }
                            }
                        }
                    }
                }
                // Any catch starts the 2.5-second fuse and switches the mine animation.
                if (lst.Count > 0)
                {
                    minetriggerTime = 2.5f;
                    _iscollisioned = true;
                    sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("mine"), true);

                }
            }
            base.Update(gameTime);
        }

		public override void Deactivate()
		{
			Dispose();
			base.Deactivate();
		}

		/// <summary>
		/// The mine holds no physics body, so only the base is disposed.
		/// </summary>
		public override void Dispose()
        {
            base.Dispose();
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!IsNasted)
            {
                if (_isbomb)
                {
                    // The frame that sees the explosion complete still draws; IsNasted stops
                    // drawing from the next call.
                    if (sprite.IsAnimationComplete)
                    {
                        IsNasted = true;
                    }
                    // The explosion is drawn from its top-left corner, shifted 52 left and 85 up
                    // from Position.
                    sprite.Draw(gameTime, spriteBatch, Position - new Vector2(52, 85), SpriteEffects.None, 1, 0, Vector2.Zero, Color.White);
                }
                else
                {
                    sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None, 1, 0, origin, Color.White);
                }
            }

        }

    }
}
