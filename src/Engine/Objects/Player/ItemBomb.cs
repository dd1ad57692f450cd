/*
 * Drops one bomb chosen by an item index, gives it a Farseer body, and applies that item's effect
 * to soldiers and planes in the scene's object array when it lands. The constructor sets the
 * damage, the strip width, the falling image or ball animation, and the explosion sprite for each
 * index. Indexes 2, 5 and 8 ignore the given position and start at a fixed point above the screen.
 * SetObjectOnGround disables the body and runs the landing effect once. Update spins the bomb
 * while it falls and, for burning items, repeats ground damage each second until the burn timer
 * ends. Draw ends the object once the explosion and any flames are done.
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
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework.Input.Touch;
using Engine.Sprite;
using Engine.Helper;
using Engine.Objects.Enemies;
using Scenes;
using Plane = Engine.Objects.Enemies.Plane;

namespace Engine.Objects.Player {
	public class ItemBomb : GameObject {
		private Body body;
		private Texture2D texture;
		/// <summary>
		/// Item index that selects the behaviour: 1, 4 and 7 are drawn from a texture, 2 and 5 are
		/// animated balls, and 8 is the nuke.
		/// </summary>
		private int iteminx = 0;
		private Vector2 origin;
		private Vector2 originbomb;
		private Vector2 originfire;
		private float damage = 0;
		/// <summary>
		/// Width in display pixels of the ground strip that CheckBombGroundArea and
		/// CheckFireGroundArea test against.
		/// </summary>
		private int effectArea = 0;

		/// <summary>
		/// Set on landing, and switches Draw from the falling image to the explosion and flames.
		/// </summary>
		private bool iscollisioned = false;
		private AnimationPlayer sprite;
		private AnimationPlayer spriteFire;
		private AnimationPlayer spriteBall;
		/// <summary>
		/// Holds one flame per 36-pixel column along the ground and is loaded only for item 5; 20
		/// columns start at x 0 through x 684.
		/// </summary>
		private AnimationPlayer[] spriteFireBall = new AnimationPlayer[20];

		/// <summary>
		/// Seconds of burning left, made nonzero only for items 4 and 5. While it is positive, Draw
		/// does not end the object even after the explosion finishes.
		/// </summary>
		private float wait_EffectTime = 0;

		/// <summary>
		/// Countdown to the next periodic strip damage while burning.
		/// </summary>
		private float wait_fireHitTime = 0;
		/// <summary>
		/// Seconds during which the falling bomb keeps spinning.
		/// </summary>
		private float waitBombAngleTime = 1.0f;
		/// <summary>
		/// Alpha of the flames, which fades from 1 to 0 over the last second of burning.
		/// </summary>
		private float fire_alphaColor = 1;
		private bool useSpriteAnimation = false;

		private Random random = new Random();
		/// <summary>
		/// Scale of the explosion sprite: 0.6 by default, 1.5 for the balls and 6 for the nuke.
		/// </summary>
		private float zoom_boom = 0.6f;

		public ItemBomb(GameEngine pTheGame, World pWorld, WorldScene pScene, int pItemInx, Vector2 pPosition)
			: base(pTheGame, pWorld, pScene) {

			Vector2 position = pPosition;
			iteminx = pItemInx;
			// Example: item 1 deals 0.5 damage across a 64-pixel strip, and item 7 deals 1.5
			// across a 32-pixel strip.
			if (pItemInx == 1) {
				damage = 0.5f;
				effectArea = 64;
				texture = theGame.engineContent.FindTexureByID("bomb_dynamite");
				theGame.StopSound(theScene.snd_whistle);
				theGame.PlaySound(theScene.snd_whistle, 0.7f);
			}
			else if (pItemInx == 4) {
				damage = 0.3f;
				effectArea = 56;
				texture = theGame.engineContent.FindTexureByID("bomb_molotov");
			}
			else if (pItemInx == 7) {
				damage = 1.5f;
				effectArea = 32;
				texture = theGame.engineContent.FindTexureByID("bomb_carpet");
				theGame.StopSound(theScene.snd_whistle);
				theGame.PlaySound(theScene.snd_whistle, 0.7f);
			}
			else if (pItemInx == 2 || pItemInx == 5 || pItemInx == 8) {
				if (pItemInx == 2) {
					useSpriteAnimation = true;

					spriteBall.PlayAnimation(theGame.engineContent.FindAnimationByID("iceball"));
					origin = new Vector2(spriteBall.Animation.Texture.Height / 2.0f, spriteBall.Animation.Texture.Height / 2.0f);

					sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("iceboom"));
					originbomb = new Vector2(sprite.Animation.Texture.Height * 1f / 2.0f, sprite.Animation.Texture.Height * 1.5f / 2.0f);
					zoom_boom = 1.5f;
					damage = 0;
				}
				else if (pItemInx == 5) {
					useSpriteAnimation = true;
					spriteBall.PlayAnimation(theGame.engineContent.FindAnimationByID("fireball"));
					origin = new Vector2(spriteBall.Animation.Texture.Height / 2.0f, spriteBall.Animation.Texture.Height / 2.0f);
					zoom_boom = 1.5f;
					sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("fireboom"));
					originbomb = new Vector2(sprite.Animation.Texture.Height * 1f / 2.0f, sprite.Animation.Texture.Height * 1.5f / 2.0f);
					effectArea = 480;
					damage = 0.5f;
				}
				else if (pItemInx == 8) {
					damage = 30;
					texture = theGame.engineContent.FindTexureByID("bomb_nuke");
					theGame.StopSound(theScene.snd_whistle);
					theGame.PlaySound(theScene.snd_whistle, 0.7f);
				}

				// These three items start at (240, -50), above the top of the screen, whatever
				// position was passed in.
				position = new Vector2(240, -50);
			}
			// Ball items get a circle of 20 display pixels. The others get a body built from the
			// texture outline, and Camera.Instance.CompoundPolygonOrigin is read right after that
			// build to use as the drawing origin.
			if (useSpriteAnimation) {
				body = BodyFactory.CreateCircle(pWorld, ConvertUnits.ToSimUnits(20), 1);
			}
			else {

				body = PhysicHelper.CreateBodyFromImage(pWorld, texture, 0.1f);
				origin = ConvertUnits.ToDisplayUnits(Camera.Instance.CompoundPolygonOrigin);
			}
			
			body.BodyType = BodyType.Dynamic;
			body.IsBullet = true;
			body.IgnoreGravity = false;
			body.UserData = this;
			body.FixedRotation = false;
			// The body collides only with Cat1 and is not in Cat1 itself, so bombs pass through
			// one another.
			body.CollisionCategories = Category.Cat30;
			body.CollidesWith = Category.Cat1;
			// Collisions go to the scene's handler; Dispose removes this same handler.
			body.OnCollision += pScene.OnCollision;
			body.Position = ConvertUnits.ToSimUnits(position);

			if (!useSpriteAnimation) {
				// For the nuke, the origin's y is 0.8 of the frame height, so most of the 6x
				// explosion is drawn above the impact point. Other explosions are centred on it.
				if (pItemInx == 8) {
					zoom_boom = 6f;
					sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("nuke"));
					originbomb = new Vector2(sprite.Animation.Texture.Height / 2.0f, sprite.Animation.Texture.Height * 1.6f / 2.0f);
				}
				else {
					sprite.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
					originbomb = new Vector2(sprite.Animation.Texture.Height / 2.0f, sprite.Animation.Texture.Height / 2.0f);
				}
			}
			if (iteminx == 5) {
				for (int i = 0; i < spriteFireBall.Length; i++) {
					spriteFireBall[i].PlayAnimation(theGame.engineContent.FindAnimationByID("fire"));
				}
			}
			// The flame is loaded for every item but drawn only for item 4; its origin is also
			// used for the item 5 flame columns.
			spriteFire.PlayAnimation(theGame.engineContent.FindAnimationByID("fire"));
			originfire = new Vector2(spriteFire.Animation.Texture.Height / 2.0f, spriteFire.Animation.Texture.Height / 2.0f);
		}

		/// <summary>
		/// Runs the landing effect. Items 1 and 7 hit soldiers at once. Items 4 and 5 start a 5 or
		/// 7 second burn whose first tick comes one second later. Item 2 freezes enemies, and item
		/// 8 hits everything.
		/// </summary>
		public override void SetObjectOnGround() {
			iscollisioned = true;
			body.Enabled = false;

			if (iteminx == 1 || iteminx == 7) {
				theGame.StopSound(theScene.snd_bomb);
				theGame.PlaySound(theScene.snd_bomb, 0.8f);
				CheckBombGroundArea();
			}
			else if (iteminx == 4) {
				theGame.StopSound(theScene.snd_molotov);
				theGame.PlaySound(theScene.snd_molotov, 0.8f);
				wait_EffectTime = 5;
				wait_fireHitTime = 1f;
			}
			else if (iteminx == 5) {
				wait_EffectTime = 7;
				wait_fireHitTime = 1f;
			}
			else if (iteminx == 2) {
				CheckForezen();
			}
			else if (iteminx == 8) {
				theGame.StopSound(theScene.snd_nuke);
				theGame.PlaySound(theScene.snd_nuke, 1.0f);
				CheckNuke();
			}
			base.SetObjectOnGround();
		}

		private void CheckBombGroundArea() {
			Vector2 pos = ConvertUnits.ToDisplayUnits(body.Position);
			// The strip is centred on the bomb's x and fixed at y 570–612. Example: bomb at x 200
			// with effectArea 64 gives x 168–232.
			Rectangle bombRectangle = new Rectangle((int)pos.X - effectArea / 2, 570, effectArea, 42);
			for (int i = 0; i < theScene.gameObject.Length; i++) {
				if (theScene.gameObject[i] != null && !theScene.gameObject[i].IsNasted && !theScene.gameObject[i].IsDied) {
					if (theScene.gameObject[i] is Soldier) {
						Soldier soldier = theScene.gameObject[i] as Soldier;
						Vector2 enemypos = ConvertUnits.ToDisplayUnits(soldier.body.Position);
						// Each soldier's box is twice its origin in size and centred on its body.
						Rectangle enemyRectangle = new Rectangle(Convert.ToInt32(enemypos.X - soldier.origin.X), Convert.ToInt32(enemypos.Y - soldier.origin.Y), Convert.ToInt32(soldier.origin.X * 2), Convert.ToInt32(soldier.origin.Y * 2));
						if (bombRectangle.Intersects(enemyRectangle)) {
							theScene.gameObject[i].Hit(damage);
						}						
					}
				}
			}
		}

		/// <summary>
		/// Runs the same strip test once per burn tick from Update. For item 5, which lands near x
		/// 240 with effectArea 480, the strip covers x 0–480.
		/// </summary>
		private void CheckFireGroundArea() {
			Vector2 pos = ConvertUnits.ToDisplayUnits(body.Position);
			Rectangle bombRectangle = new Rectangle((int)pos.X - effectArea / 2, 570, effectArea, 42);
			for (int i = 0; i < theScene.gameObject.Length; i++) {
				if (theScene.gameObject[i] != null && !theScene.gameObject[i].IsNasted && !theScene.gameObject[i].IsDied) {
					if (theScene.gameObject[i] is Soldier) {
						Soldier soldier = theScene.gameObject[i] as Soldier;
						Vector2 enemypos = ConvertUnits.ToDisplayUnits(soldier.body.Position);
						Rectangle enemyRectangle = new Rectangle(Convert.ToInt32(enemypos.X - soldier.origin.X), Convert.ToInt32(enemypos.Y - soldier.origin.Y), Convert.ToInt32(soldier.origin.X * 2), Convert.ToInt32(soldier.origin.Y * 2));
						if (bombRectangle.Intersects(enemyRectangle)) {
							theScene.gameObject[i].Hit(damage);
						}
					}
				}
			}
		}

		/// <summary>
		/// Freezes every living soldier and plane. The scene's wait_frozenwaves is set to 10 only
		/// if at least one is found.
		/// </summary>
		private void CheckForezen() {
			for (int i = 0; i < theScene.gameObject.Length; i++) {
				if (theScene.gameObject[i] != null && !theScene.gameObject[i].IsNasted && !theScene.gameObject[i].IsDied) {
					if (theScene.gameObject[i] is Soldier || theScene.gameObject[i] is Plane) {
						theScene.wait_frozenwaves = 10;
						theScene.gameObject[i].SetFrozen();
					}
				}
			}
		}

		/// <summary>
		/// The nuke deals 30 damage to every living soldier and plane, wherever it is.
		/// </summary>
		private void CheckNuke() {
			for (int i = 0; i < theScene.gameObject.Length; i++) {
				if (theScene.gameObject[i] != null && !theScene.gameObject[i].IsNasted && !theScene.gameObject[i].IsDied) {
					if (theScene.gameObject[i] is Soldier || theScene.gameObject[i] is Plane) {
						theScene.gameObject[i].Hit(damage);
					}
				}
			}
		}

		public override void Update(GameTime gameTime) {
			if (IsNasted) return;
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

			// While falling, 0.07 rad is added each frame, not each second, until the one-second
			// spin timer runs out.
			if (!IsOnGround) {
				if (waitBombAngleTime > 0) {
					waitBombAngleTime = Math.Max(0, waitBombAngleTime - elapsed);
					if (waitBombAngleTime > 0) body.Rotation += 0.07f;
				}
			}
			else if (wait_EffectTime > 0) {
				wait_fireHitTime = Math.Max(0, wait_fireHitTime - elapsed);
				if (wait_fireHitTime <= 0) {
					wait_fireHitTime = 1.0f;
					CheckFireGroundArea();
				}
				wait_EffectTime = Math.Max(0, wait_EffectTime - elapsed);
				if (wait_EffectTime <= 0) {
					wait_EffectTime = 0;
					IsNasted = true;
				}
				else if (wait_EffectTime <= 1) {
					fire_alphaColor = wait_EffectTime;
				}
			}
			base.Update(gameTime);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			if (IsNasted || body == null) return;
			// After landing, flames are drawn first and the explosion is drawn over them.
			if (iscollisioned) {
				if (wait_EffectTime > 0) {
					if (iteminx == 4) {
						Vector2 pos = ConvertUnits.ToDisplayUnits(body.Position) + new Vector2(0, 11);
						spriteFire.Draw(gameTime, spriteBatch, pos - new Vector2(10, 0), SpriteEffects.None, 0.6f, 0, originfire, Color.White * fire_alphaColor);
						spriteFire.Draw(gameTime, spriteBatch, pos, SpriteEffects.None, 1f, 0, originfire, Color.White * fire_alphaColor);
						spriteFire.Draw(gameTime, spriteBatch, pos + new Vector2(10, 0), SpriteEffects.None, 0.6f, 0, originfire, Color.White * fire_alphaColor);
					}
					else {
						for (int i = 0; i < spriteFireBall.Length; i++) {
							// Columns sit at x = i*36 along y 598, whatever the landing point.
							Vector2 pos = new Vector2(i * 36, 588) + new Vector2(0, 10);
							spriteFireBall[i].Draw(gameTime, spriteBatch, pos - new Vector2(10, 5), SpriteEffects.None, 0.6f, 0, originfire, Color.White * fire_alphaColor);
							spriteFireBall[i].Draw(gameTime, spriteBatch, pos - new Vector2(0, 10), SpriteEffects.None, 1f, 0, originfire, Color.White * fire_alphaColor);
							spriteFireBall[i].Draw(gameTime, spriteBatch, pos + new Vector2(10, -5), SpriteEffects.None, 0.6f, 0, originfire, Color.White * fire_alphaColor);
						}
					}
				}
				// The explosion plays once. If burn time remains when it completes, Update ends
				// the object instead.
				if (!sprite.IsAnimationComplete) {
					sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, zoom_boom, 0, originbomb, Color.White);
				}
				else if (wait_EffectTime == 0) {
					IsNasted = true;
				}
			}
			else {
				if (useSpriteAnimation) {
					// The ball is drawn at a fixed rotation of 1.6 rad; the texture bombs follow
					// the body's rotation.
					spriteBall.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 1f, 1.6f, origin, Color.White);
				}
				else {
					spriteBatch.Draw(texture, ConvertUnits.ToDisplayUnits(body.Position), null, Color.White, body.Rotation, origin, 1, SpriteEffects.None, 0);
				}
			}

			base.Draw(gameTime, spriteBatch);
		}

		public override void Deactivate() {
			Dispose();
			base.Deactivate();
		}

		/// <summary>
		/// Nulling the body makes repeat calls skip the removal, and makes Draw return early.
		/// </summary>
		public override void Dispose() {
			if (body != null) {
				theWorld.RemoveBody(body);
				body.OnCollision -= theScene.OnCollision;
				body.Dispose();
				body = null;
			}
			base.Dispose();
		}
	}
}
