/*
 * Runs one pooled enemy aircraft in the physics scene. The constructor picks stats, waypoints and
 * a bullet pool from planeno and builds a kinematic Farseer body from vertex data, placed above
 * the top edge. The plane then stays inactive until ActivatePlane enables it. Each Update steers
 * the body toward the current waypoint, counts down the reload, burst and bomb timers that call
 * Fire and Throw, and runs the hit flash and the life-bar fade cycle that Hit starts. When Life
 * reaches zero, Hit awards coins and calls Kill, which either keeps the body moving upward with
 * repeating explosions or disables it and plays the die animation. Update and Draw do nothing once
 * IsNasted is set or the plane is inactive, and Deactivate and Dispose unhook the scene's
 * collision handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Engine;
using Engine.Sprite;

using Microsoft.Xna.Framework.Media;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Common;

namespace Engine.Objects.Enemies
{
	/// <summary>
	/// Life, TotalLife, IsActive, IsDied, IsNasted, IsForezen, theGame, theWorld and theScene are
	/// used here without being declared, so they come from GameObject.
	/// </summary>
	public class Plane : GameObject
	{
		/// <summary>
		/// Created in the constructor with UserData pointing back to this plane; it is set to null
		/// by Dispose.
		/// </summary>
		public Body body {get;set;}
		private Color color = Color.White;
		Animation idleAnimation;
		Animation dieAnimation;
		AnimationPlayer sprite;
		/// <summary>
		/// Pivot for the living sprite and the reference corner for both life-bar rectangles; both
		/// components are half the idle texture's height, so the pivot is centred only on a square
		/// frame.
		/// </summary>
		Vector2 origin;
		/// <summary>
		/// Pivot for the die animation, which Draw scales by _zoom; it is half of 1.1 times the die
		/// texture's height.
		/// </summary>
		Vector2 originDie;

		/// <summary>
		/// Waypoint loop filled by PreparePlane, with eight entries for each listed type; for any
		/// other planeno it stays empty and Update never sets a velocity.
		/// </summary>
		List<PlaneMovement> movements=new List<PlaneMovement>();
		/// <summary>
		/// Selects stats, waypoints, the bullet textures in the pool and the Fire pattern; it is
		/// compared against Helper.EnemyPlaneType values cast to int.
		/// </summary>
		public int planeno;

		Random random = new Random();

		/// <summary>
		/// Set by PreparePlane before the bullet pool is built; the pool passes Damage*2 to shots
		/// and Damage*3 to bombs.
		/// </summary>
		public float Damage{get;private set;}
		public bool IsCanShoot{get;set;}
		public bool IsCanThrow{get;set;}
		/// <summary>
		/// When true, a killed plane keeps its body enabled and moves upward with looping
		/// explosions; otherwise it is disabled and plays the die animation. It also adds
		/// TotalLife*4 to the coin reward and makes a frozen body Static.
		/// </summary>
		public bool IsHeroicDead = false;
		/// <summary>
		/// Index into movements of the waypoint being chased; it wraps to 0 after the last entry.
		/// </summary>
		int movementinx = 0;

		/// <summary>
		/// Draw scale used only for the die animation.
		/// </summary>
		float _zoom=1.9f;

		/// <summary>
		/// Set by Hit and cleared only when the fade-out animation completes.
		/// </summary>
		bool isShowLifeBar = false;
		Microsoft.Xna.Framework.Rectangle lifebarBackBounds
		{
			get
			{
				// Left and top of the sprite in pixels: body centre converted to display units
				// minus the pivot.
				int l = (int)System.Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
				int t = (int)System.Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
				// Width is Height*TotalLife/TotalLife, which equals the idle texture's height, so
				// the back bar always spans the full frame height; posLifeBar.Y moves the bar
				// down, e.g. 50 px for the types that set it.
				return new Microsoft.Xna.Framework.Rectangle(l, t + (int)posLifeBar.Y - idleAnimation.Texture.Height/2, (int)((this.idleAnimation.Texture.Height * this.TotalLife)/ TotalLife), 6);
			}
		}

		Microsoft.Xna.Framework.Rectangle lifebarBounds
		{
			get
			{
				int l = (int)System.Math.Round(ConvertUnits.ToDisplayUnits(body.Position.X) - origin.X);
				int t = (int)System.Math.Round(ConvertUnits.ToDisplayUnits(body.Position.Y) - origin.Y);
				// Inner bar sits 1 px inside the 6 px tall back bar and scales with
				// Life/TotalLife: with a 64 px tall texture and Life 25 of 50, the width is
				// 64*25/50-1 = 31.
				return new Microsoft.Xna.Framework.Rectangle(l + 1, t + (int)posLifeBar.Y - idleAnimation.Texture.Height/2 + 1, (int)((this.idleAnimation.Texture.Height * this.Life)/ TotalLife)-1, 4);
			}
		}
		/// <summary>
		/// Holds the life bar's opacity in Zoom; Draw multiplies the bar colour by it, so 0 hides
		/// the bar and 0.7 shows it.
		/// </summary>
		Engine.Sprite.AnimationObjectContainer sacontainer = new AnimationObjectContainer();
		/// <summary>
		/// Fade-in: Hit resets it, and it moves sacontainer.Zoom from 0 to 0.7.
		/// </summary>
		Engine.Sprite.ScreenAnimation sa_lifebarvisible = new ScreenAnimation();
		/// <summary>
		/// Fade-out: Update resets it after the hold time, and it moves sacontainer.Zoom from 0.7
		/// back to 0.
		/// </summary>
		Engine.Sprite.ScreenAnimation sa_lifebarinvisible = new ScreenAnimation();

		/// <summary>
		/// Explosion animation played at pos_kill while a plane with IsHeroicDead moves away after
		/// death.
		/// </summary>
		AnimationPlayer spriteKill;

		/// <summary>
		/// Pixel position of the current explosion, picked at random near the body by Kill and
		/// again by Update each time the animation finishes.
		/// </summary>
		Vector2 pos_kill;

		/// <summary>
		/// Seconds between firing rounds; PreparePlane replaces the default per type.
		/// </summary>
		float MAX_wait_fireReloadTime=2;
		/// <summary>
		/// Seconds between carpet bombs for planes with IsCanThrow.
		/// </summary>
		float MAX_wait_throwTime=6;
		/// <summary>
		/// Seconds the life bar stays fully shown; it is set to 2.5 when the fade-in completes, and
		/// reaching 0 starts the fade-out.
		/// </summary>
		float wait_hitlifebar=0;

		Color spriteColor = Color.White;
		/// <summary>
		/// Interval in seconds between colour toggles of the hit flash; Hit sets it to 0.06.
		/// </summary>
		float wait_hitsteptime=0.5f;
		/// <summary>
		/// Remaining flash time; Hit sets it to 0.3 for a non-lethal hit.
		/// </summary>
		float wait_hittime = 0;
		/// <summary>
		/// Vertical pixel offset added to both life-bar rectangles.
		/// </summary>
		Vector2 posLifeBar = Vector2.Zero;
		
		Texture2D texture_lifebarback ;
		Texture2D texture_lifebar;

		/// <summary>
		/// Length in seconds of the burst window after a reload shot, during which Fire repeats.
		/// </summary>
		float wait_firewaitperiod=0;
		/// <summary>
		/// Countdown to the next shot inside the burst window.
		/// </summary>
		float wait_fireTime=0.5f;
		/// <summary>
		/// Countdown to the next firing round; when it reaches 0 it is reloaded from
		/// MAX_wait_fireReloadTime.
		/// </summary>
		float wait_fireReloadTime=0;
		/// <summary>
		/// Countdown to the next Throw.
		/// </summary>
		float wait_throwTime=0;
		/// <summary>
		/// Pool of pre-built shots and bombs; FindBullet reuses inactive entries instead of
		/// creating new ones. Dispose sets it to null.
		/// </summary>
		List<global::Sprite.Enemies.EnemyBullet> blts = new List<global::Sprite.Enemies.EnemyBullet>();
		public Plane(GameEngine pTheGame, World pWorld, Scenes.WorldScene pScene, int pPlaneNo)
			:base(pTheGame,pWorld,pScene)
		{
			// planeno must be set before PreparePlane, and PreparePlane must run before the pool
			// loop below, which reads Damage and IsCanThrow.
			planeno = pPlaneNo;
			PreparePlane();

			texture_lifebarback = theGame.engineContent.FindTexureByID("lifebar_back");
			texture_lifebar = theGame.engineContent.FindTexureByID("lifebar_fr");

			idleAnimation  = pTheGame.engineContent.FindAnimationByID(string.Format("plane_{0}_idle",planeno));
			dieAnimation = pTheGame.engineContent.FindAnimationByID("die");

			// The collision shape comes from vertex data stored under the same id as the idle
			// animation.
			VerticiesContentClass vertices = theGame.engineContent.FindVerticesById(string.Format("plane_{0}_idle", planeno));
			body = Farseer.PhysicHelper.CreateBodyFromVertices(pWorld,vertices.Vertics,1.0f);
			// A kinematic body moves only by the LinearVelocity that Update sets and is not pushed
			// by gravity or contacts; FixedRotation keeps it upright.
			body.BodyType = BodyType.Kinematic;
			body.FixedRotation = true;
			body.UserData = this;
			// The plane is in the ENEMY category and collides only with sides, ground and bullets.
			body.CollisionCategories = enumGameCategory.ENEMY.ToCategory();
			body.CollidesWith = 
				(  enumGameCategory.SIDES
				| enumGameCategory.GROUND
				| enumGameCategory.BULLET).ToCategory();

			// Spawns at a random x from 5 to 469 px (the upper bound of Next is exclusive), 40 px
			// above the top edge.
			Vector2 sc = ConvertUnits.ToSimUnits(new Vector2(random.Next(5,470),-40));

			body.Position = sc;
			// Contacts are routed to the scene's handler, which finds this plane through
			// body.UserData.
			body.OnCollision+=new OnCollisionEventHandler(pScene.OnCollision);
			

			sprite.PlayAnimation(this.idleAnimation);
			// Pivot uses the texture height for both axes; see origin.
			origin = new Vector2(this.idleAnimation.Texture.Height / 2f,this.idleAnimation.Texture.Height / 2f);
			originDie = new Vector2(this.dieAnimation.Texture.Height*1.1f / 2,this.dieAnimation.Texture.Height*1.1f / 2);

			// IsCanThrow was set by PreparePlane, so the first bomb falls MAX_wait_throwTime (6 s)
			// after the plane becomes active.
			if(IsCanThrow)
				wait_throwTime = MAX_wait_throwTime;

			// Starts fully transparent so the bar is invisible until a hit fades it in.
			sacontainer.Zoom = 0;

			sa_lifebarvisible.Elements.Add(new AnimElement()
				{	Elemement = sacontainer,
					AnimationType = enumAnimType.atZoomOut, StartPos = new Vector2(0,0), EndPos = new Vector2(0.7f,0), IsDone = false, Speed = 2f});
			// When the fade-in ends, the bar is held for 2.5 s before Update starts the fade-out.
			sa_lifebarvisible.OnAnimationComplete += new EventHandler((s,e)=>{wait_hitlifebar = 2.5f;});

			sa_lifebarinvisible.Elements.Add(new AnimElement()
					{	Elemement = sacontainer,
						AnimationType = enumAnimType.atZoomIn, StartPos = new Vector2(0.7f,0), EndPos = new Vector2(0,0), IsDone = false, Speed = 1f});
			// Hides the bar only after the fade-out has fully run.
			sa_lifebarinvisible.OnAnimationComplete+= new EventHandler((s,e)=>{isShowLifeBar = false;});

			// Ten passes give ten shots of the plane's texture; etJet1 gets ten bullet_4 and ten
			// bullet_3 because Fire uses both, and any other planeno gets no shots.
			for (int i = 0; i < 10; i++)
			{
				if(planeno == (int)Helper.EnemyPlaneType.etHugeLasted || planeno == (int)Helper.EnemyPlaneType.etJetBlue
					|| planeno == (int)Helper.EnemyPlaneType.etHeli1 || planeno == (int)Helper.EnemyPlaneType.etFrigate
					|| planeno == (int)Helper.EnemyPlaneType.etFarseer)
					blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bullet_4",Damage*2,false,true,false,false));
				else if(planeno == (int)Helper.EnemyPlaneType.etModern || planeno == (int)Helper.EnemyPlaneType.etBlackjack
					|| planeno == (int)Helper.EnemyPlaneType.etGreenFrigate || planeno == (int)Helper.EnemyPlaneType.etJet2
					|| planeno == (int)Helper.EnemyPlaneType.etGradius )
					blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bullet_5",Damage*2,false,true,false,false));
				else if(planeno == (int)Helper.EnemyPlaneType.etJet1)
				{
					blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bullet_4",Damage*2,false,true,false,false));
					blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bullet_3",Damage*2,true,true,false,false));
				}
				else if(planeno == (int)Helper.EnemyPlaneType.etUfo1)
					blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bullet_3",Damage*2,true,true,false,false));
			}
			// Two bombs, so at most two carpet bombs from this plane can be active at once;
			// FindBullet returns null while both are out.
			if(IsCanThrow)
			{
				blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bomb_carpet",Damage*3,false,true,false,false));
				blts.Add(new global::Sprite.Enemies.EnemyBullet(theGame,theWorld,theScene,"bomb_carpet",Damage*3,false,true,false,false));
			}

			// The plane stays inert, with no physics or drawing, until ActivatePlane is called.
			IsActive = false;
			body.Enabled = false;
		}
		/// <summary>
		/// Marks the plane dead; Hit and SetObjectOnGround call it, and IsHeroicDead chooses
		/// between the two death styles.
		/// </summary>
		public override void Kill()
		{
			IsDied = true;
			if(IsHeroicDead)
			{
				
				// The body stays enabled here, so Update can keep moving the wreck after death.
				spriteKill.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
				// Explosion spot is a random pixel from 50 px left to 9 px right of the body and
				// from 50 px above to 1 px above it.
				pos_kill = new Vector2(random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X)-50,(int)ConvertUnits.ToDisplayUnits(body.Position.X)+10),random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y)-50,(int)(ConvertUnits.ToDisplayUnits(body.Position.Y))));
			}
			else
			{
				// Stops physics at once, so the die animation plays in place and Draw sets
				// IsNasted when it ends.
				body.Enabled = false;
				sprite.PlayAnimation(this.dieAnimation);
			}
			
			
			base.Kill();
		}
		/// <summary>
		/// Sets only the activity, death and body flags; timers, Life and the waypoint index keep
		/// their current values.
		/// </summary>
		public void ActivatePlane()
		{
			IsActive = true;
			IsDied   = false;
			body.Enabled = true;
		}
		/// <summary>
		/// Per-type table: each case sets life, damage, abilities, reload period and eight
		/// waypoints, and some also set posLifeBar and IsHeroicDead. An unmatched planeno keeps
		/// every default, leaving IsCanShoot and IsCanThrow false and movements empty.
		/// </summary>
		private void PreparePlane()
		{
			switch (planeno)
			{
				case (int)Helper.EnemyPlaneType.etJetBlue:
					TotalLife = 2;
					Life = TotalLife;
					Damage = 2;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					// Next(4,6) returns 4 or 5, since its upper bound is exclusive; the first
					// reload equals the full period.
					MAX_wait_fireReloadTime = random.Next(4,6);
					wait_fireReloadTime = MAX_wait_fireReloadTime;

					// Waypoints in pixel-sized coordinates with a speed factor; Update cycles
					// through them in order, and the entry with y = -32 sends the plane briefly
					// above the top edge.
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),5,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					break;
				case (int)Helper.EnemyPlaneType.etHeli1:
					TotalLife = 50;
					Life = TotalLife;
					Damage = 1.2f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = random.Next(3,4);
					wait_fireReloadTime = MAX_wait_fireReloadTime;


					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),5,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));

					IsHeroicDead = true;
					posLifeBar = new Vector2(0,50);
					break;
				case (int)Helper.EnemyPlaneType.etModern:
					TotalLife = 3;
					Life = TotalLife;
					Damage = 2.5f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = random.Next(2,4);
					wait_fireReloadTime = MAX_wait_fireReloadTime;


					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),7,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),8,0));
					break;
				case (int)Helper.EnemyPlaneType.etUfo1:
					TotalLife = 60;
					Life = TotalLife;
					Damage = 2.5f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = random.Next(6,8);
					wait_fireReloadTime = MAX_wait_fireReloadTime;


					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),5,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));

					posLifeBar = new Vector2(0,50);
					IsHeroicDead = true;
					break;
				case (int)Helper.EnemyPlaneType.etJet1:
					TotalLife = 80;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = random.Next(5,7);
					wait_fireReloadTime = MAX_wait_fireReloadTime;

					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					posLifeBar = new Vector2(0,50);
					IsHeroicDead = true;
					break;
				case (int)Helper.EnemyPlaneType.etHugeLasted:
					// TotalLife can be fractional, which changes the coin reward: 2.5*10 gives 25
					// coins.
					TotalLife = 2.5f;
					Life = TotalLife;
					Damage = 2;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = 3;
					wait_fireReloadTime = MAX_wait_fireReloadTime;

					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),7,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),7,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),8,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),7,0));
					break;
				case (int)Helper.EnemyPlaneType.etBlackjack:
					TotalLife = 100;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = true;
					IsExplosive = false;

					MAX_wait_fireReloadTime = random.Next(2,4);
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					posLifeBar = new Vector2(0,50);
					IsHeroicDead = true;
					break;
				case (int)Helper.EnemyPlaneType.etFrigate:
					TotalLife = 6;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = 2;
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					IsHeroicDead = false;
					break;
				case (int)Helper.EnemyPlaneType.etGreenFrigate:
					TotalLife = 6;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = false;
					IsExplosive = false;

					MAX_wait_fireReloadTime = 1;
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					IsHeroicDead = false;
					break;
				case (int)Helper.EnemyPlaneType.etJet2:
					TotalLife = 6;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = true;
					IsExplosive = false;

					MAX_wait_fireReloadTime = 3;
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					IsHeroicDead = false;
					break;
				case (int)Helper.EnemyPlaneType.etFarseer:
					TotalLife = 8;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = true;
					IsExplosive = false;

					MAX_wait_fireReloadTime = 2;
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					IsHeroicDead = false;
					break;
				case (int)Helper.EnemyPlaneType.etGradius:
					TotalLife = 130;
					Life = TotalLife;
					Damage = 3.5f;
					IsCanShoot = true;
					IsCanThrow = true;
					IsExplosive = false;
					IsCanThrow = true;

					// Next(2,3) always returns 2.
					MAX_wait_fireReloadTime = random.Next(2,3);
					wait_fireReloadTime = MAX_wait_fireReloadTime;
				
					movements.Add(new PlaneMovement(new Vector2(random.Next(200,300),200),6,0));
					movements.Add(new PlaneMovement(new Vector2(30,random.Next(200,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(320,480),random.Next(180,300)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(300,400),random.Next(300,400)),5,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),random.Next(82,120)),4,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,300),-32),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(180,400),random.Next(92,400)),6,0));
					movements.Add(new PlaneMovement(new Vector2(random.Next(40,80),30),5,0));
					posLifeBar = new Vector2(0,50);
					IsHeroicDead = true;
					break;
				default:
					break;
			}
			if(isShowLifeBar)
				texture_lifebar = theGame.engineContent.FindTexureByID("hud_lifebarinner");
		}
		/// <summary>
		/// Apabila diletakkan di bawah, maka pesawat ini akan segera destroy, walaupun nyawa masih ada.
		/// </summary>
		public override void SetObjectOnGround()
		{
			// Kill runs before the base handling, so the death animation starts whatever Life
			// remains.
			Kill();
			base.SetObjectOnGround();
		}
		/// <summary>
		/// Proses Hit.
		/// </summary>
		public override void Hit(float pDamage)
		{
			// Every hit shows the life bar again and restarts the fade-in, even while a fade-out
			// is in progress.
			Life-=pDamage;

			isShowLifeBar = true;
			sa_lifebarinvisible.Stop();
			sa_lifebarvisible.Reset();
			if(Life<=0)
			{
				// IsDied guards the reward, so further hits on a dying plane give no coins.
				if(!IsDied)
				{
					
					// Reward is TotalLife*10, plus TotalLife*4 when IsHeroicDead; for etHeli1,
					// with TotalLife 50, that is 500+200 = 700 coins.
					double add_coin = (TotalLife*10);
					if(IsHeroicDead)
						add_coin = add_coin + ((TotalLife*4));
					Kill();
					theScene.AddCoins(Convert.ToInt32(add_coin));
					// Shows the reward as floating text at the plane's pixel position.
					theScene.AddGameObject(theScene.FinsAvailableTextObject(ConvertUnits.ToDisplayUnits(body.Position),Convert.ToInt32(add_coin).ToString()));
					
				}
				
			}
			else
			{
				 // Flash for 0.3 s, toggling every 0.06 s, which gives about five colour swaps
				 // before Update restores white.
				 wait_hittime = 0.3f;
				 wait_hitsteptime = 0.06f;
			}
			base.Hit(pDamage);
		}
		/// <summary>
		/// Mencari <see>Sprite.Enemies.EnemyBullet</see> yang tidak aktif lalu mengaktifkannya.
		/// </summary>
		/// <returns><see>Sprite.Enemies.EnemyBullet</see> yang diaktifkan, atau null.</returns>
		private global::Sprite.Enemies.EnemyBullet FindBullet(string pTexture, SpriteEffects pSp, Vector2 pPos, Vector2 pTargetpos)
		{
			// Returns the first inactive pooled bullet whose TextureName matches, after activating
			// it with the given flip, start and target; it returns null when every match is in
			// use.
			for (int i = 0; i < blts.Count; i++)
			{
				if(!blts[i].IsActive && blts[i].TextureName == pTexture)
				{
					blts[i].ActivateBullet(pSp,pPos,pTargetpos);
					return blts[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Pesawat melakukan tembakan.
		/// </summary>
		private void Fire()
		{
			// The muzzle point is two pixels along the body's heading, as with the soldiers. The
			// pixel offsets below spread the barrels sideways from it.
			Vector2 dir = ConvertUnits.ToSimUnits(new Vector2((float)Math.Cos(body.Rotation),
				                                  (float)Math.Sin(body.Rotation)));
			// Muzzle point in simulation units, from which each pattern below spreads its barrels
			// by pixel offsets converted to sim units.
			Vector2 sc = body.Position
				        + dir * 2.0f;
			
			
			//*******Helikopter**********
			if(planeno == (int)Helper.EnemyPlaneType.etHeli1)
			{
				// Each call takes a pooled bullet aimed at the player's current body position and
				// inserts it at index 0 of the scene's object list.
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
			}
			//*******Modern**********
			else if(planeno == (int)Helper.EnemyPlaneType.etModern)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(34,0)),theScene.player.body.Position));
			}
			//*******UFO**********
			else if(planeno == (int)Helper.EnemyPlaneType.etUfo1)
			{
				// UFO shots aim 40 px below the player rather than at the body centre.
				theScene.InsertGameObject(0,FindBullet("bullet_3",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position + ConvertUnits.ToSimUnits(new Vector2(0,40))));
				theScene.InsertGameObject(0,FindBullet("bullet_3",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position+ ConvertUnits.ToSimUnits(new Vector2(0,40))));
			}
			//*******Frigate**********
			else if(planeno == (int)Helper.EnemyPlaneType.etFrigate)
			{
				// Single centred shot; the zero offset leaves the muzzle point unchanged.
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(0,0)),theScene.player.body.Position));
			}
			//*******BlackJack**********
			else if(planeno == (int)Helper.EnemyPlaneType.etBlackjack)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(34,0)),theScene.player.body.Position));
			}
			//*******Jet1**********
			else if(planeno == (int)Helper.EnemyPlaneType.etJet1)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
				// etJet1 fires both types: two bullet_4 shots aimed at the player and two bullet_3
				// shots aimed 40 px below it, matching the two textures in its pool.
				theScene.InsertGameObject(0,FindBullet("bullet_3",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position + ConvertUnits.ToSimUnits(new Vector2(0,40))));
				theScene.InsertGameObject(0,FindBullet("bullet_3",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position + ConvertUnits.ToSimUnits(new Vector2(0,40))));
			}
			//*******Gradiys**********
			else if(planeno == (int)Helper.EnemyPlaneType.etGradius)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc+ConvertUnits.ToSimUnits(new Vector2(34,0)),theScene.player.body.Position));
			}
			//*******Farseer**********
			else if(planeno == (int)Helper.EnemyPlaneType.etFarseer)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
			}
			//*******Jet2**********
			else if(planeno == (int)Helper.EnemyPlaneType.etJet2)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
			}
			//*******Green Frigate**********
			else if(planeno == (int)Helper.EnemyPlaneType.etGreenFrigate)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_5",SpriteEffects.FlipHorizontally,sc-ConvertUnits.ToSimUnits(new Vector2(14,0)),theScene.player.body.Position));
			}
			//*******Jet Blue**********
			else if(planeno == (int)Helper.EnemyPlaneType.etJetBlue)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc - ConvertUnits.ToSimUnits(new Vector2(4,0)),theScene.player.body.Position));
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc + ConvertUnits.ToSimUnits(new Vector2(24,0)),theScene.player.body.Position));
			}
			//*******Huge Lastest Plane**********
			else if(planeno == (int)Helper.EnemyPlaneType.etHugeLasted)
			{
				theScene.InsertGameObject(0,FindBullet("bullet_4",SpriteEffects.FlipHorizontally,sc - ConvertUnits.ToSimUnits(new Vector2(0,0)),theScene.player.body.Position));
			}
		}
		/// <summary>
		/// Pesawat melakukan pembomman bertubi-tubi.
		/// </summary>
		private void Throw()
		{
			// Drops a pooled carpet bomb from the body's centre toward the player.
			theScene.InsertGameObject(0,FindBullet("bomb_carpet",SpriteEffects.FlipHorizontally,body.Position,theScene.player.body.Position));
		}
		public override void Update(GameTime gameTime)
		{
			// Inactive planes and planes marked IsNasted skip all logic, including base.Update.
			if(IsNasted || !IsActive)
				return;
			if(IsDied)
			{
				if(IsHeroicDead)
				{
					// Moves the wreck upward (negative y) at 4 px per millisecond of frame time: a
					// 16 ms frame gives 64 px/s, converted to sim units.
					body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(0,(float)gameTime.ElapsedGameTime.TotalMilliseconds * 4 * -1));
					if(this.spriteKill.IsAnimationComplete)
					{
						// Loops the explosion at a new random spot near the body, from 60 px above
						// it to just above it, each time the animation finishes.
						pos_kill = new Vector2(random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X)-50,(int)ConvertUnits.ToDisplayUnits(body.Position.X)+10),random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y)-60,(int)(ConvertUnits.ToDisplayUnits(body.Position.Y))));
						spriteKill.IsAnimationComplete = false;
						spriteKill.FrameIndex = 0;
					}

					// Once the wreck is 62 px above the top edge, it is retired and Update and
					// Draw stop.
					if(ConvertUnits.ToDisplayUnits(body.Position).Y < -62)
					{
						this.IsNasted = true;
					}
				}
			}
			else
			{
				float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

				// Both fade animations advance only while unfinished; Hit and the hold timer
				// restart them with Reset.
				if(!sa_lifebarvisible.IsAnimationComplete)
					sa_lifebarvisible.Update(gameTime);
				if(!sa_lifebarinvisible.IsAnimationComplete)
					sa_lifebarinvisible.Update(gameTime);

				if(wait_hitlifebar > 0)
				{
					// Counts down the 2.5 s hold; at 0 it pins the opacity at 0.7 and starts the
					// fade-out.
					wait_hitlifebar = Math.Max(0,wait_hitlifebar-elapsed);
					if(wait_hitlifebar <= 0)
					{
					   wait_hitlifebar = 0;
					   sacontainer.Zoom = 0.7f;
					   sa_lifebarinvisible.Reset();
					}
				}
				if(wait_hittime > 0)
				{
					wait_hittime = Math.Max(0,wait_hittime-elapsed);
					// Each time the step timer runs out, the tint swaps between Tomato and white;
					// when the whole flash time ends, the tint returns to white.
					wait_hitsteptime = Math.Max(0,wait_hitsteptime-elapsed);
					if(wait_hitsteptime <= 0)
					{
						wait_hitsteptime = 0.06f;
						if(spriteColor != Color.Tomato)
							spriteColor = Color.Tomato;
						else
							spriteColor = Color.White;
					}
					if(wait_hittime <= 0)
					{
						wait_hittime = 0;
						wait_hitsteptime = 0;
						spriteColor = Color.White;
					}
				}
				// The frozen tint replaces white only, so a running hit flash is not overwritten;
				// unfreezing clears only the SkyBlue tint and makes the body kinematic again.
				if (IsForezen) 
				{
					if(spriteColor == Color.White)
						spriteColor = Color.SkyBlue;
				}
				else 
				{
					if(spriteColor == Color.SkyBlue)
						spriteColor = Color.White;
					if (this.body.BodyType != BodyType.Kinematic) 
					this.body.BodyType = BodyType.Kinematic;
				}

				// A frozen plane stops in place and its timers below do not run; planes with
				// IsHeroicDead also become Static, which the unfrozen branch above reverts.
				if(IsForezen)
				{
					body.LinearVelocity = new Vector2(0,0);
					if(IsHeroicDead)
						body.BodyType = BodyType.Static;
				}
				else
				{
								
					if(movements.Count > 0)
					{
						// Both points pass through ToDisplayUnits, so the 50 compares pixels;
						// inside that radius the plane moves to the next waypoint, wrapping after
						// the last, and stops for this frame.
						if(Vector2.Distance(ConvertUnits.ToDisplayUnits(movements[movementinx].pos),ConvertUnits.ToDisplayUnits(body.Position)) < 50)
						{
							if(movementinx == movements.Count-1)
								movementinx = 0;
							else
								movementinx++;
							body.LinearVelocity = new Vector2(0,0);
						}
						else
						{

							Vector2 dir = ConvertUnits.ToDisplayUnits(movements[movementinx].pos) - ConvertUnits.ToDisplayUnits(body.Position);
							// Normalize is safe here because this branch runs only when the
							// waypoint is at least 50 px away.
							dir.Normalize();
							// Speed scales with frame time: factor 5 on a 16 ms frame gives a 5*16
							// = 80 px/s pixel velocity before conversion to sim units.
							body.LinearVelocity = ConvertUnits.ToSimUnits( dir * (movements[movementinx].speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds));

						}
					}
					
						

					if(IsCanShoot)
					{
						// When the reload runs out, a round begins: the type sets the burst window
						// and the first shot delay, then Fire shoots once at once.
						if(wait_fireReloadTime > 0)
						{
							wait_fireReloadTime = Math.Max(0,wait_fireReloadTime-elapsed);
							if(wait_fireReloadTime <= 0)
							{
								// etModern, etBlackjack, etFrigate, etGreenFrigate and etJet2 set
								// no burst window here, so the window stays 0 and they fire once
								// per reload.
								wait_fireReloadTime =  MAX_wait_fireReloadTime;
								if(planeno == (int)Helper.EnemyPlaneType.etJetBlue)
								{
									
									// etJetBlue: a 0.5 s window with a 0.5 s delay gives about one
									// extra shot, so two per round.
									wait_firewaitperiod = 0.5f;
									wait_fireTime = 0.5f;
								}
								else if(planeno == (int)Helper.EnemyPlaneType.etJet1 || planeno == (int)Helper.EnemyPlaneType.etFarseer || planeno == (int)Helper.EnemyPlaneType.etHeli1)
								{
									// Next(1,10) returns 1 to 9, so 6 rounds in 9 use a 1 s window
									// (Next(1,2) is always 1) and the rest use 4 or 5 s.
									if(random.Next(1,10) < 7)
									{
										wait_firewaitperiod = random.Next(1,2);
										wait_fireTime = 0.5f;
									}
									else
									{
										wait_firewaitperiod = random.Next(4,6);
										wait_fireTime = 0.5f;
									}
								}
								else if(planeno == (int)Helper.EnemyPlaneType.etUfo1)
								{
									// Next(1,100) < 7 is 6 chances in 99 for a 3 s window;
									// otherwise the window is 2 s, with shots every second for the
									// first delay.
									if(random.Next(1,100) < 7)
									{
										wait_firewaitperiod = random.Next(3,4);
										wait_fireTime = 1f;
									}
									else
									{
										wait_firewaitperiod = random.Next(2,3);
										wait_fireTime = 1f;
									}
								}
								else if(planeno == (int)Helper.EnemyPlaneType.etHugeLasted || planeno == (int)Helper.EnemyPlaneType.etGradius)
								{
									if(random.Next(1,10) < 7)
									{
										wait_firewaitperiod = random.Next(1,2);
										wait_fireTime = 1f;
									}
									else
									{
										wait_firewaitperiod = random.Next(4,6);
										wait_fireTime = 1f;
									}
								}
								Fire();
							}
						}
						// Inside the window, Fire repeats each time wait_fireTime runs out, then
						// every 0.5 s; a 1 s window with a 0.5 s first delay gives about two extra
						// shots.
						if(wait_firewaitperiod > 0)
						{
							wait_firewaitperiod = Math.Max(0,wait_firewaitperiod-elapsed);
							if(wait_fireTime > 0)
							{
								wait_fireTime = Math.Max(0,wait_fireTime-elapsed);
								if(wait_fireTime <= 0)
								{
									wait_fireTime =  0.5f;
									Fire();
								}
							}
						}
					}
					if(IsCanThrow)
					{
						// Carpet bombs drop every MAX_wait_throwTime seconds; the countdown
						// reloads only after a Throw, so it runs only when started with a value
						// above 0.
						if(wait_throwTime > 0)
						{
							wait_throwTime = Math.Max(0,wait_throwTime-elapsed);
							if(wait_throwTime <= 0)
							{
								Throw();
								wait_throwTime = MAX_wait_throwTime;
							}
						}
					}
				}
			}
			// Reached by living planes and dying ones that are still visible; only the early
			// return above skips it.
			base.Update (gameTime);
		}
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// Inactive planes and planes marked IsNasted draw nothing.
			if(IsNasted || !IsActive)
				return;
			if(!IsDied)
			{
				sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 1f, body.Rotation, origin,
					spriteColor);
				if(isShowLifeBar)
				{
					// Both bars use the same opacity from sacontainer.Zoom, so they fade in and
					// out together.
					spriteBatch.Draw(this.texture_lifebarback,lifebarBackBounds,Color.Wheat * sacontainer.Zoom);
					spriteBatch.Draw(this.texture_lifebar,lifebarBounds,Color.Wheat * sacontainer.Zoom);
				}
			}
			else if(IsHeroicDead)
			{
				sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None, 1f, body.Rotation, origin,
					spriteColor);
				// The plane keeps its normal sprite while the explosion is drawn at pos_kill at
				// 0.6 scale, with no rotation.
				spriteKill.Draw(gameTime, spriteBatch, pos_kill, SpriteEffects.None,0.6f,0,Vector2.Zero,Color.White);
			}
			else
			{
					// Plays the die animation at 1.9 scale, without rotation, until it completes,
					// then retires the plane so later frames skip it.
					if(!sprite.IsAnimationComplete)
					{
						sprite.Draw(gameTime, spriteBatch, ConvertUnits.ToDisplayUnits(body.Position), SpriteEffects.None,_zoom, 0f, originDie,color);
					}
					else
						IsNasted = true;
			}

			base.Draw (gameTime, spriteBatch);
		}

		/// <summary>
		/// Deactivate pesawat ini.
		/// </summary>
		public override void Deactivate()
		{
			// Retires and disables the plane before base handling; removing a delegate built from
			// the same method group unhooks the handler added in the constructor.
			IsActive = false;
			IsNasted = true;
			body.Enabled = false;
			body.OnCollision-=new OnCollisionEventHandler(theScene.OnCollision);
			base.Deactivate();
			// Set after base.Deactivate, so the plane is marked dead whatever the base does.
			IsDied = true;
		}

		/// <summary>
		/// Oye untuk melakukan pembersihan Memory Profiler.
		/// </summary>
		public override void Dispose()
		{
			// Disposes every pooled bullet and drops the pool.
			if(blts != null)
			for (int i = 0; i < blts.Count; i++)
			{
				if(blts[i] != null)
				{
					blts[i].Dispose();
				}
			} 
			blts = null;
			if(body!=null)
			{
				body.OnCollision -= new OnCollisionEventHandler(theScene.OnCollision);
				// Removes the body from the world before disposing it, so the physics step no
				// longer holds it.
				theWorld.RemoveBody(body);
				body.Dispose();
				body = null;
			}
			random = null;

			if(sa_lifebarinvisible != null)
				sa_lifebarinvisible.OnAnimationComplete-=new EventHandler((s,e)=>{});
			if(sa_lifebarvisible != null)
				sa_lifebarvisible.OnAnimationComplete -= new EventHandler((s,e)=>{});

			sa_lifebarvisible = null;
			sa_lifebarinvisible = null;
			sacontainer = null;
			base.Dispose ();
		}
	}
}
