/*
 * Runs a friendly ground unit that walks along x, knifes the first grounded enemy soldier it
 * finds, wanders when idle, and shows a fading life bar when hit. The constructor loads
 * animations, builds a rectangle body that ignores the player's vehicle, and looks for a target at
 * once. Update is a state machine over enumWolfAction. Run and walk move Position toward aimx at
 * 90 or 20 px/s, then switch to attack if a target is held, or to idle otherwise. Idle and walk
 * re-scan for enemies. Each Update writes Position back into the body. Hit and Kill drive the
 * life-bar animations and the die animation, which Draw plays before setting IsNasted.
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
using Engine.Objects.Enemies;
using Scenes;
using Engine.Helper;

namespace Engine.Objects.Player {
	public class ItemTanya : GameObject {
		public Body body { get; set; }
		private AnimationPlayer _sprite;
		private SpriteEffects sp = SpriteEffects.None;
		private float damage = 0.2f;
		/// <summary>
		/// Starts in run, so the unit heads at once to the aimx set in the constructor.
		/// </summary>
		private enumWolfAction action = enumWolfAction.waRun;
		/// <summary>
		/// Target x in display pixels. When aiming at a soldier it is shifted 10 pixels toward this
		/// unit, so it stops beside the soldier.
		/// </summary>
		private int aimx = 0;
		private Soldier targetSoldier = null;

		private Animation idleAnimation;
		private Animation attackAnimation;
		private Animation walkAnimation;
		private Animation runAnimation;
		private Vector2 origin;
		private Vector2 origindie;
		/// <summary>
		/// Seconds until the next random wander. Run and attack reset it to 5, so it only counts
		/// down during idle or walk.
		/// </summary>
		private float idletime = 5;
		private bool isexit = false;
		private Animation dieAnimation;

		private Texture2D texture_lifebarback = null;
		private Texture2D texture_lifebar = null;

		private Color spriteColor = Color.White;

		/// <summary>
		/// A 6-pixel bar as wide as the idle frame height, placed half a frame above the sprite's
		/// top. Example: with a 64-pixel frame, it sits 64 pixels above the body centre.
		/// </summary>
		private Rectangle lifebarBackBounds {
			get {
				int x = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
				int y = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
				return new Rectangle(x, y - idleAnimation.Texture.Height / 2, (int)(idleAnimation.Texture.Height * TotalLife / TotalLife), 6);
			}
		}

		/// <summary>
		/// The fill is inset 1 pixel and scales with Life. Example: a 64-pixel frame at 20 of 40
		/// life gives a width of 31.
		/// </summary>
		private Rectangle lifebarBounds {
			get {
				int x = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
				int y = (int)Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
				return new Rectangle(x + 1, y - idleAnimation.Texture.Height / 2 + 1, (int)(idleAnimation.Texture.Height * Life / TotalLife) - 1, 4);
			}
		}

		/// <summary>
		/// Hit flash timers: the total flash length and the interval between colour toggles.
		/// </summary>
		private float wait_hittime = 0;
		private float wait_hitsteptime = 0.5f;
		
		/// <summary>
		/// Seconds the life bar stays fully shown before fading out.
		/// </summary>
		private float wait_hitlifebar = 0;
		private bool isShowLifeBar = false;
		/// <summary>
		/// Its Zoom is used as the life bar's alpha, animated between 0 and 0.7.
		/// </summary>
		private AnimationObjectContainer sacontainer = new AnimationObjectContainer();
		private ScreenAnimation sa_lifebarvisible = new ScreenAnimation();
		private ScreenAnimation sa_lifebarinvisible = new ScreenAnimation();

		public ItemTanya(GameEngine pTheGame, World pWorld , WorldScene pScene, Vector2 pPosition)
			: base(pTheGame, pWorld, pScene) {
			texture_lifebarback = theGame.engineContent.FindTexureByID("lifebar_back");
			texture_lifebar = theGame.engineContent.FindTexureByID("lifebar_fr");
				
			TotalLife = 40;
			Life = TotalLife;

			Position = pPosition;

			idleAnimation = theGame.engineContent.FindAnimationByID("tanya_idle");
			attackAnimation = theGame.engineContent.FindAnimationByID("tanya_knife");
			walkAnimation = theGame.engineContent.FindAnimationByID("tanya_walk");
			runAnimation = theGame.engineContent.FindAnimationByID("tanya_run");
			dieAnimation = theGame.engineContent.FindAnimationByID("die");
			origin = new Vector2(idleAnimation.Texture.Height / 2.0f, idleAnimation.Texture.Height / 2.0f);
			origindie = new Vector2((float)dieAnimation.Texture.Height * 2 / 2.0f, (float)dieAnimation.Texture.Height * 2 / 2.0f);
			_sprite.PlayAnimation(idleAnimation);
			// Random.Next excludes its upper bound, so the first aim is 450–469 or 0–29.
			if (Position.X >= 100) {
				sp = SpriteEffects.FlipHorizontally;
				aimx = theScene.random.Next(450, 470);
			}
			else aimx = theScene.random.Next(0, 30);

			body = BodyFactory.CreateRectangle(theScene.world, ConvertUnits.ToSimUnits(38), ConvertUnits.ToSimUnits(42), 4);
			body.BodyType = BodyType.Dynamic;
			body.FixedRotation = true;
			body.CollisionCategories = Category.Cat2;
			body.Position = ConvertUnits.ToSimUnits(Position);
			body.UserData = this;

			// The body ignores the player's body and its three wheels, so the vehicle does not
			// push this unit.
			body.IgnoreCollisionWith(theScene.player.body);
			body.IgnoreCollisionWith(theScene.player.wheel1);
			body.IgnoreCollisionWith(theScene.player.wheel2);
			body.IgnoreCollisionWith(theScene.player.wheel3);

			body.IgnoreCCDWith = Category.Cat1;

			sacontainer.Zoom = 0;
			// Fade-in takes the alpha from 0 to 0.7 at speed 2 and then holds for 2.5 s. Fade-out
			// goes from 0.7 to 0 at speed 1 and then hides the bar.
			sa_lifebarvisible.Elements.Add(new AnimElement() { Elemement = sacontainer, AnimationType = enumAnimType.atZoomOut, StartPos = new Vector2(0, 0), EndPos = new Vector2(0.7f, 0), IsDone = false, Speed = 2 });
			sa_lifebarvisible.OnAnimationComplete += (object s, EventArgs e) => { wait_hitlifebar = 2.5f; };
			sa_lifebarinvisible.Elements.Add(new AnimElement() { Elemement = sacontainer, AnimationType = enumAnimType.atZoomIn, StartPos = new Vector2(0.7f, 0), EndPos = new Vector2(0, 0), IsDone = false, Speed = 1 });
			sa_lifebarinvisible.OnAnimationComplete += (object s, EventArgs e) => { isShowLifeBar = false; };
			// Next(0, 3) picks one of the first three voice sounds.
			theGame.PlaySound(theScene.snd_tanya[theScene.random.Next(0, 3)], 1.0f);
			CheckEnemies();
		}

		/// <summary>
		/// Each hit shows the bar, cancels any fade-out and restarts the fade-in. If the unit
		/// survives, it flashes tomato for 0.3 s, toggling every 0.06 s.
		/// </summary>
		public override void Hit(float pDamage) {			
			Life -= pDamage;
			isShowLifeBar = true;
			sa_lifebarinvisible.Stop();
			sa_lifebarvisible.Reset();
			if (Life <= 0) {
				Kill();
			}
			else {
				wait_hittime = 0.3f;
				wait_hitsteptime = 0.06f;
			}
			base.Hit(pDamage);
		}

		/// <summary>
		/// Clears the scene's active flag, disables the body and restarts the die animation from
		/// frame 0. Update then returns early, and Draw plays the die animation.
		/// </summary>
		public override void Kill() {
			theScene.IsTanyaActive = false;
			body.Enabled = false;
			action = enumWolfAction.waIdle;
			_sprite.IsAnimationComplete = false;
			_sprite.FrameIndex = 0;
			_sprite.PlayAnimation(dieAnimation);
			base.Kill();
		}

		/// <summary>
		/// Takes the first active, living, grounded Soldier in array order, not the nearest.
		/// Example: a soldier at x 300 with this unit at x 100 makes it face right with aimx 290.
		/// If no soldier matches, the state is left unchanged.
		/// </summary>
		private void CheckEnemies() {
			for (int i = 0; i < theScene.gameObject.Length; i++) {
				if (theScene.gameObject[i] != null && theScene.gameObject[i].IsActive) {
					GameObject go = theScene.gameObject[i];
					if (!go.IsNasted && !go.IsDied && go is Soldier) {
						Soldier s = go as Soldier;
						if (!s.IsDied && s.IsOnGround) {
							aimx = (int)ConvertUnits.ToDisplayUnits(s.body.Position.X);
							if (aimx <= Position.X) {
								sp = SpriteEffects.FlipHorizontally;
								aimx += 10;
							}
							else {
								sp = SpriteEffects.None;
								aimx += -10;
							}
							targetSoldier = s;
							// The voice plays only when not already running or attacking, so
							// repeated scans do not replay it.
							if (action != enumWolfAction.waAttack && action != enumWolfAction.waRun) 
								theGame.PlaySound(theScene.snd_tanya[theScene.random.Next(0, 3)], 1.0f);
							action = enumWolfAction.waRun;
							return;
						}
					}
				}
			}
		}

		public override void Update(GameTime gameTime) {
			if (IsNasted || !IsActive || IsDied) return;
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (!sa_lifebarvisible.IsAnimationComplete)
				sa_lifebarvisible.Update(gameTime);
			if (!sa_lifebarinvisible.IsAnimationComplete)
				sa_lifebarinvisible.Update(gameTime);

			// When the hold expires, the alpha is pinned to 0.7 and the fade-out starts.
			if (wait_hitlifebar > 0) {
				wait_hitlifebar = Math.Max(0, wait_hitlifebar - elapsed);
				if (wait_hitlifebar <= 0) {
					wait_hitlifebar = 0;
					sacontainer.Zoom = 0.7f;
					sa_lifebarinvisible.Reset();
				}
			}
			
			// Over 0.3 s with 0.06 s steps, the colour toggles about five times and then returns
			// to white.
			if (wait_hittime > 0) {
				wait_hittime = Math.Max(0, wait_hittime - elapsed);
				wait_hitsteptime = Math.Max(0, wait_hitsteptime - elapsed);
				if (wait_hitsteptime <= 0) {
					wait_hitsteptime = 0.06f;
					if (spriteColor != Color.Tomato) spriteColor = Color.Tomato;
					else spriteColor = Color.White;
				}
				
				if (wait_hittime <= 0) {
					wait_hittime = 0;
					wait_hitsteptime = 0;
					spriteColor = Color.White;
				}
			}
			// After 5 s in idle or walk, the unit picks a random x from 40 to 399 and walks there.
			if (idletime > 0) {
				idletime = Math.Max(0, idletime - elapsed);
				if (idletime <= 0) {
					idletime = 5;
					aimx = theScene.random.Next(40, 400);
					if (aimx <= Position.X) {
						sp = SpriteEffects.FlipHorizontally;
						aimx += 10;
					}
					else {
						sp = SpriteEffects.None;
						aimx += -10;
					}
					action = enumWolfAction.waWalk;
				}
			}

			// Arrival means passing aimx in the direction faced. The isexit check happens only
			// when moving right.
			if (action == enumWolfAction.waRun) {
				if (sp == SpriteEffects.None) {
					Position += new Vector2(90.0f * elapsed, 0);
					if (Position.X >= aimx) {
						if (isexit) {
							IsNasted = true;
							return;
						}
						else if (targetSoldier != null) action = enumWolfAction.waAttack;
						else action = enumWolfAction.waIdle;
					}
				}
				else {
					Position += new Vector2(-90.0f * elapsed, 0);
					if (Position.X <= aimx) {
						if (targetSoldier != null) action = enumWolfAction.waAttack;
						else action = enumWolfAction.waIdle;
					}
				}
			}
			else if (action == enumWolfAction.waWalk) {
				if (sp == SpriteEffects.None) {
					Position += new Vector2(20.0f * elapsed, 0);
					if (Position.X >= aimx) {
						if (targetSoldier != null) action = enumWolfAction.waAttack;
						else action = enumWolfAction.waIdle;
					}
				}
				else {
					Position += new Vector2(-20.0f * elapsed, 0);
					if (Position.X <= aimx) {
						if (targetSoldier != null) action = enumWolfAction.waAttack;
						else action = enumWolfAction.waIdle;
					}
				}
			}
			// Idle re-scans every frame. If a soldier is found, the run branch below switches the
			// animation in the same frame.
			if (action == enumWolfAction.waIdle) {
				_sprite.PlayAnimation(idleAnimation);
				CheckEnemies();
			}
			if (action == enumWolfAction.waRun) {
				idletime = 5;
				_sprite.PlayAnimation(runAnimation);
			}
			else if (action == enumWolfAction.waWalk) {
				_sprite.PlayAnimation(walkAnimation);
				CheckEnemies();
			}
			else if (action == enumWolfAction.waAttack) {
				idletime = 5;
				_sprite.PlayAnimation(attackAnimation);
				if (_sprite.IsAnimationComplete) {
					if (targetSoldier != null && !targetSoldier.IsDied && !targetSoldier.IsNasted) targetSoldier.Hit(damage);
					_sprite.FrameIndex = 0;
					_sprite.IsAnimationComplete = false;
				}
				if (targetSoldier == null) {
					_sprite.FrameIndex = 0;
					_sprite.IsAnimationComplete = false;
					action = enumWolfAction.waIdle;
				}
				else if (targetSoldier.IsDied || targetSoldier.IsNasted) {
					_sprite.FrameIndex = 0;
					_sprite.IsAnimationComplete = false;
					action = enumWolfAction.waIdle;
					targetSoldier = null;
				}
			}
			// Position is the value that counts; the body is snapped to it every frame.
			if (body != null)
				body.Position = ConvertUnits.ToSimUnits(Position);
		}

		public override void Deactivate() {
			Dispose();
			base.Deactivate();
		}

		/// <summary>
		/// A living unit is drawn with the flash colour and the life bar at the animated alpha. A
		/// dead one plays the die animation at 2x scale, offset by (33, 32), and sets IsNasted when
		/// it completes.
		/// </summary>
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			if (!IsNasted) {
				if (!IsDied) {
					_sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), sp, 1.0f, 0.0f, origin, spriteColor);
					if (isShowLifeBar) {
						spriteBatch.Draw(texture_lifebarback, lifebarBackBounds, Color.Wheat * sacontainer.Zoom);
						spriteBatch.Draw(texture_lifebar, lifebarBounds, Color.Wheat * sacontainer.Zoom);
					}
				}
				else {
					if (!_sprite.IsAnimationComplete)
						_sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position) + new Vector2(33, 32), SpriteEffects.None, 2.0f, 0.0f, origindie, Color.White);
					else IsNasted = true;
				}
			}
		}

		public override void Dispose() {
			// The body is nulled even when it was already null, so Draw and the bounds properties
			// must not run after Dispose.
			if (body != null) {
				body.OnCollision -= theScene.OnCollision;
				theWorld.RemoveBody(body);
				body.Dispose();
			}
			body = null;
			if (sa_lifebarinvisible != null) {
				sa_lifebarinvisible.OnAnimationComplete -= (object s, EventArgs e) => { };
			}
			if (sa_lifebarvisible != null) {
				sa_lifebarvisible.OnAnimationComplete -= (object s, EventArgs e) => { };
			}
			sa_lifebarvisible = null;
			sa_lifebarinvisible = null;
			sacontainer = null;
			base.Dispose();
		}

		
	}
}
