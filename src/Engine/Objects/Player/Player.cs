/*
 * Builds the player tank as a physics chassis with three wheel bodies, then drives, damages,
 * animates and draws it each frame. The constructor creates a rectangle chassis and three circle
 * wheels, links each wheel to the chassis with a revolute joint, and loads the tank's animations
 * and stats for the selected tank index. CreateTurrets must run before Update or Draw, because
 * both call through the active Turret. Update reads the movement from Camera.Instance, moves the
 * first wheel, and runs the hit flash and the defeat explosions; Hit lowers the life and sets the
 * scene's life bar. Draw relies on the MovementType and colour that Update stored.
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
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Engine.Sprite;

using Engine.Objects.Player;
using Scenes;

namespace Engine.Objects.Player
{
    /// <summary>
    /// The Player object.
    /// </summary>
    public class Player
    {
        #region Private

        /// <summary>
        /// Reference to the game.
        /// </summary>
        private GameEngine theGame;

        /// <summary>
        /// Reference to the world scene.
        /// </summary>
        private WorldScene theScene;

        /// <summary>
        /// Reference to the world.
        /// </summary>
        private FarseerPhysics.Dynamics.World world;

        /// <summary>
        /// Tank idle animation.
        /// </summary>
        private Animation idleAnimation;
        /// <summary>
        /// Tank move animation.
        /// </summary>
        private Animation moveAnimation;
        /// <summary>
        /// Shown behind the tank only while it is moving; it is offset by pos_tankexhaust.
        /// </summary>
        private Animation tankExhaustAnimation;
        /// <summary>
        /// Image player.
        /// </summary>
        private AnimationPlayer sprite;
        /// <summary>
        /// The three wheels are public, so other code can reach them directly; only wheel1 is
        /// driven, and the others follow through the chassis joints.
        /// </summary>
        public FarseerPhysics.Dynamics.Body wheel1;
        public FarseerPhysics.Dynamics.Body wheel2;
        public FarseerPhysics.Dynamics.Body wheel3;
        /// <summary>
        /// Player for the looping exhaust effect, started once in the constructor.
        /// </summary>
        private AnimationPlayer spriteExhaust;
        /// <summary>
        /// Plays the explosion during defeat; Update restarts it and moves it each time it
        /// completes.
        /// </summary>
        private AnimationPlayer spriteKill;

        /// <summary>
        /// Tank Turrets
        /// </summary>
        public Turret turret1;
        /// <summary>
        /// Optional second and third turrets, created only when the player data selects them (index
        /// not -1).
        /// </summary>
        public Turret turret2;
        public Turret turret3;
        /// <summary>
        /// Tank exhaust position into parent.
        /// </summary>
        private Vector2 pos_tankexhaust;

        /// <summary>
        /// Tank velocity run.
        /// </summary>
        private float runSpeed=3.0f;

        /// <summary>
        /// Sprite color.
        /// </summary>
        private Color spriteColor = Color.White;
        /// <summary>
        /// Wait hit time.
        /// </summary>
        private float wait_hittime;
        /// <summary>
        /// Wait hit step time.
        /// </summary>
        private float wait_hitsteptime=0.5f;

        /// <summary>
        /// Display position of the current defeat explosion, picked at random near the chassis.
        /// </summary>
        private Vector2 pos_kill;
        private System.Random random = new System.Random();

        /// <summary>
        /// Overlay set through PlayExtraAnimation; Draw shows it only while the shield mode is
        /// active.
        /// </summary>
        private Animation extraAnimation;
        private AnimationPlayer spriteExtra;
        #endregion

        #region Public

        /// <summary>
        /// Return the Tank properties.
        /// </summary>
        public TankData Tank { get; private set; }

        /// <summary>
        /// Returns the position of the Body; in display units.
        /// </summary>
        /// <value>The screen position.</value>
        public Vector2 Position { get { return ConvertUnits.ToDisplayUnits(body.Position); } }

        /// <summary>
        /// Returns the total life of Tank.
        /// </summary>
        public float TotalLife { get; private set; }
        /// <summary>
        /// Return the life value actual.
        /// </summary>
        public float ActualLife { get; set; }

        /// <summary>
        /// Body.
        /// </summary>
        public FarseerPhysics.Dynamics.Body body { get; set; }

        /// <summary>
        /// Movement type of player.
        /// </summary>
        public PlayerMovementType MovementType { get; set; }
        
        /// <summary>
        /// Return the turret actived.
        /// </summary>
        public Turret Turret { get; set; }
            
        #endregion

        /// <summary>
        /// Dispose player.
        /// </summary>
        public void Dispose()
        {
            // Turrets are disposed first, so their bullets and casings are freed before the tank's
            // own bodies.
            if (turret1 != null) turret1.Dispose(); turret1=null;
            if (turret2 != null) turret2.Dispose(); turret2=null;
            if (turret3 != null) turret3.Dispose(); turret3=null;
            // Each body is taken out of the world's body list before it is disposed; the null
            // checks let Dispose run more than once.
            if (body != null)
            {
                world.BodyList.Remove(body);
                body.Dispose();
                body = null;
            }
            if (wheel1 != null)
            {
                world.BodyList.Remove(wheel1);
                wheel1.Dispose();
                wheel1 = null;
            }
            if (wheel2 != null)
            {
                world.BodyList.Remove(wheel2);
                wheel2.Dispose();
                wheel2 = null;
            }
            if (wheel3 != null)
            {
                world.BodyList.Remove(wheel3);
                wheel3.Dispose();
                wheel3 = null;
            }
        }
        /// <summary>
        /// Player constructor.
        /// </summary>
        /// <param name="pTheGame">GameEngine.</param>
        /// <param name="pTheScene">WorldScene.</param>
        /// <param name="pWorld">World.</param>
        /// <param name="pPosition">Position of player.</param>
        public Player(
            GameEngine pTheGame, 
            WorldScene pTheScene, 
            FarseerPhysics.Dynamics.World pWorld,
            Vector2 pPosition)
        {
            theGame = pTheGame;
            theScene = pTheScene;
            world = pWorld;
            // 200 is a full life bar; Hit scales lifeb against this same 200.
            theScene.lifeb = 200;
            // Tank is looked up by SelectedTankIndex, while speed and life below come from
            // SelectedTank.
            Tank = theGame.PlayerData.Tanks[theGame.PlayerData.SelectedTankIndex];

            // The chassis is 70 by 20 display pixels with density 4, converted to simulation
            // units.
            body = BodyFactory.CreateRectangle(world,
                ConvertUnits.ToSimUnits(70),
                ConvertUnits.ToSimUnits(20),
                4.0f);

            body.BodyType = BodyType.Dynamic;
            body.Restitution = 0.2f;
            body.Friction = 0.5f;
            // Fixed rotation keeps the chassis level on slopes, while the wheels can still turn.
            body.FixedRotation = true;
            // The chassis and all three wheels share Cat2, so other code can tell the tank's parts
            // apart by category.
            body.CollisionCategories = Category.Cat2;
            body.Position = ConvertUnits.ToSimUnits(pPosition);
            // Turns off continuous collision between the chassis and other Cat2 bodies, such as
            // its own wheels.
            body.IgnoreCCDWith = Category.Cat2;

            // Wheels have a 7 pixel radius and density 1, placed 30 pixels apart and 16 pixels
            // below the chassis centre; for example, a spawn at (100, 50) gives wheel centres at
            // (70, 66), (100, 66) and (130, 66).
            wheel1 = BodyFactory.CreateCircle(world,
                ConvertUnits.ToSimUnits(7),
                1.0f);
            wheel1.BodyType = BodyType.Dynamic;
            wheel1.Restitution = 0.2f;
            wheel1.Friction = 0.5f;
            wheel1.Position = ConvertUnits.ToSimUnits(new Vector2((pPosition.X-30), pPosition.Y+16));
            wheel1.CollisionCategories = Category.Cat2;

            wheel2 = BodyFactory.CreateCircle(world,
                ConvertUnits.ToSimUnits(7),
                1.0f);
            wheel2.BodyType = BodyType.Dynamic;
            wheel2.Restitution = 0.2f;
            wheel2.Friction = 0.5f;
            wheel2.Position = ConvertUnits.ToSimUnits(new Vector2((pPosition.X), pPosition.Y + 16));
            wheel2.CollisionCategories = Category.Cat2;

            wheel3 = BodyFactory.CreateCircle(world,
                ConvertUnits.ToSimUnits(7),
                1.0f);
            wheel3.BodyType = BodyType.Dynamic;
            wheel3.Restitution = 0.2f;
            wheel3.Friction = 0.5f;
            wheel3.Position = ConvertUnits.ToSimUnits(new Vector2((pPosition.X + 30), pPosition.Y + 16));
            wheel3.CollisionCategories = Category.Cat2;

            // Every body points back to this Player, so a collision on any part can be traced to
            // the tank.
            body.UserData = this;
            wheel1.UserData = this;
            wheel2.UserData = this;
            wheel3.UserData = this;

            // A revolute joint on each wheel lets it spin freely while it stays attached to the
            // chassis.
            FarseerPhysics.Factories.JointFactory.CreateRevoluteJoint(this.world, body, wheel1, Vector2.Zero);
            FarseerPhysics.Factories.JointFactory.CreateRevoluteJoint(this.world, body, wheel2, Vector2.Zero);
            FarseerPhysics.Factories.JointFactory.CreateRevoluteJoint(this.world, body, wheel3, Vector2.Zero);

            // Load Exhaust
            if (theGame.PlayerData.SelectedTankIndex == 0) { pos_tankexhaust = new Vector2(-55, -28); }
            else if (theGame.PlayerData.SelectedTankIndex == 1) { pos_tankexhaust = new Vector2(-60, -20); }
            else if (theGame.PlayerData.SelectedTankIndex == 2) { pos_tankexhaust = new Vector2(-60, -20); }
            else if (theGame.PlayerData.SelectedTankIndex == 3) { pos_tankexhaust = new Vector2(-60, -24); }
            else if (theGame.PlayerData.SelectedTankIndex == 4) { pos_tankexhaust = new Vector2(-60, -28); }
            
            // runSpeed is applied directly as the wheel's horizontal velocity, in simulation units
            // per second.
            runSpeed = theGame.PlayerData.SelectedTank.Speed;
            TotalLife = theGame.PlayerData.SelectedTank.MaxLife;
            ActualLife = TotalLife;
   
            // Tank Animations
            idleAnimation = theGame.engineContent.FindAnimationByID("tank_" + (theGame.PlayerData.SelectedTankIndex + 1).ToString() + "_idle");
            // Animation IDs use the one-based tank number, so index 0 loads "tank_1" and
            // "tank_1_idle".
            moveAnimation = theGame.engineContent.FindAnimationByID("tank_" + (theGame.PlayerData.SelectedTankIndex + 1).ToString());
            tankExhaustAnimation = theGame.engineContent.FindAnimationByID("tank_exhaust");
            // The exhaust and the idle animation start at once; Draw switches between idle and
            // move each frame.
            spriteExhaust.PlayAnimation(tankExhaustAnimation);
            sprite.PlayAnimation(idleAnimation);

            // The explosion is loaded here but drawn only once defeat mode has begun.
            spriteKill.PlayAnimation(theGame.engineContent.FindAnimationByID("bombexplosion"));
        }

        /// <summary>
        /// Create the turrets.
        /// </summary>
        public void CreateTurrets()
        {
            // Turret 1
            turret1 = new Turret(theGame, world, theScene, this, 0);
            // Turret 2
            if (theGame.PlayerData.SelectedTurretSecondIndex != -1) { turret2 = new Turret(theGame, world, theScene, this, theGame.PlayerData.SelectedTurretSecondIndex); }
            // Turret 3
            if (theGame.PlayerData.SelectedTurretThirdIndex != -1) { turret3 = new Turret(theGame, world, theScene, this, theGame.PlayerData.SelectedTurretThirdIndex); }
            // The first turret is active by default; Update and Draw use only the active one.
            this.Turret = turret1;
        }

        /// <summary>
        /// Sets the overlay animation that Draw shows over the tank while the shield is up.
        /// </summary>
        public void PlayExtraAnimation(Animation pAnim)
        {
            extraAnimation = pAnim;
            spriteExtra.PlayAnimation(extraAnimation);
        }

        /// <summary>
        /// Tank has receive hit.
        /// </summary>
        /// <param name="pDamage">Damage.</param>
        public void Hit(float pDamage)
        {
            // While the shield is active, the hit is ignored completely: no sound, no damage, no
            // flash.
            if (theScene.activeExtraMode == ExtraMode.emShield)
            {
                return;
            }
            theGame.StopSound(theScene.snd_hitmetal);
            theGame.PlaySound(theScene.snd_hitmetal, 1f);
            // Double power halves the damage taken; for example, a 10 damage hit removes 5 life.
            if (theScene.activeExtraMode == ExtraMode.emDoublePower)
            {
                ActualLife -= (pDamage - (pDamage / 2));
            }
            else
            {
                ActualLife -= pDamage;
            }
            // Scales the life bar to 0–200; for example, 75 of 100 life gives 150. Once life falls
            // below zero the value is negative.
            theScene.lifeb = (int)(200f * ActualLife / TotalLife);
            // Starts a 0.3 second flash that toggles the colour every 0.06 seconds, which is about
            // five toggles.
            wait_hittime = 0.3f;
            wait_hitsteptime = 0.06f;
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="gameTime">gameTime.</param>
        public void Update(GameTime gameTime)
        {
            // Frame time in seconds, used by the flash timers.
            float p_seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Defeat
            if (ActualLife <= 0)
            {
                // The first explosion position is chosen only on the frame that turns defeat mode
                // on: X is from 50 left to 10 right of the chassis, and Y is up to 50 above it.
                if (!theScene.startDefeatMode)
                { pos_kill = new Vector2(random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.X) + 10), random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.Y))); }
                // The scene flag also tells Draw to show the explosion and skip the shield
                // overlay.
                theScene.startDefeatMode = true;
                // Each time the explosion ends, the bomb sound plays again and the animation
                // restarts at a new random spot up to 60 pixels above.
                if (spriteKill.IsAnimationComplete)
                {
                    theGame.StopSound(theScene.snd_bomb2);
                    theGame.PlaySound(theScene.snd_bomb2, 1f);
                    pos_kill = new Vector2(random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.X) - 50, (int)ConvertUnits.ToDisplayUnits(body.Position.X) + 10), random.Next((int)ConvertUnits.ToDisplayUnits(body.Position.Y) - 60, (int)ConvertUnits.ToDisplayUnits(body.Position.Y)));
                    spriteKill.IsAnimationComplete = false;
                    spriteKill.FrameIndex = 0;
                }
                // During defeat the tank takes no more input, no hit flash and no turret update.
                return;
            }
            // Check player movements
            MovementType = Camera.Instance.MovementType;
            // Only wheel1 is given velocity; the joints pull the chassis and the other wheels
            // along with it.
            switch (Camera.Instance.MovementType)
            {
                case PlayerMovementType.Left:
                    // The vertical part is taken from the chassis, so gravity and bumps still act
                    // while the tank drives.
                    wheel1.LinearVelocity = new Vector2(-runSpeed, body.LinearVelocity.Y); 
                    break;
                case PlayerMovementType.Right:
                    wheel1.LinearVelocity = new Vector2(runSpeed, body.LinearVelocity.Y);
                    break;
                case PlayerMovementType.Idle:
                    // Idle clears only the horizontal velocity, and only when it is not already
                    // zero.
                    if (wheel1.LinearVelocity.X != 0) { wheel1.LinearVelocity = new Vector2(0, body.LinearVelocity.Y); }
                    break;
            }

            // Runs the hit flash: the step timer toggles White and Tomato, and the outer timer
            // ends the whole effect.
            if (wait_hittime > 0f)
            {
                wait_hittime = Math.Max(0f, wait_hittime - p_seconds);
                // Change colors
                wait_hitsteptime = Math.Max(0f, wait_hitsteptime - p_seconds);
                // When the step timer runs out, it resets to 0.06 seconds and the colour flips.
                if (wait_hitsteptime <= 0)
                {
                    wait_hitsteptime = 0.06f;
                    if (spriteColor == Color.White) { spriteColor = Color.Tomato; }
                    else { spriteColor = Color.White; }
                }
                // At the end of the flash both timers are cleared and the colour goes back to
                // White, whatever colour the last toggle left.
                if (wait_hittime <= 0)
                {
                    wait_hittime = 0f;
                    wait_hitsteptime = 0f;
                    spriteColor = Color.White;
                }
            }
            
            // Only the active turret is updated, so bullets from the other turrets do not move
            // while it is switched away.
            Turret.Update(gameTime);
        }

        /// <summary>
        /// Draw.
        /// </summary>
        /// <param name="gameTime">gameTime.</param>
        /// <param name="spriteBatch">Spritebatch.</param>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The chassis centre in display pixels; every sprite below is placed relative to it.
            Vector2 p_pos = ConvertUnits.ToDisplayUnits(body.Position);
            // Uses the movement stored by the last Update.
            if (MovementType == PlayerMovementType.Idle)
            {
                sprite.PlayAnimation(idleAnimation);
            }
            else
            {
                // The exhaust is drawn before the tank so that it appears behind it, and only
                // while the tank is moving.
                spriteExhaust.Draw(gameTime, spriteBatch, p_pos + pos_tankexhaust, SpriteEffects.None, 0.4f, 0f, Vector2.Zero, Color.White);
                sprite.PlayAnimation(moveAnimation);
            }
            // The tank image is shifted 38 left and 54 up from the chassis centre and tinted with
            // the current flash colour.
            sprite.Draw(gameTime, spriteBatch, new Vector2(p_pos.X - 38, p_pos.Y - 54), SpriteEffects.None, 1f, 0.0f, Vector2.Zero, spriteColor);

            // The turret and its bullets are drawn over the tank.
            this.Turret.Draw(gameTime, spriteBatch);
            // In defeat, the explosion is drawn and the method ends early, so the shield overlay
            // is not shown.
            if (theScene.startDefeatMode)
            {
                spriteKill.Draw(gameTime, spriteBatch, pos_kill, SpriteEffects.None, 0.6f, 0f, Vector2.Zero, Color.White);
                return;
            }
            // The shield overlay is 64 left and 74 up from the centre, larger than the tank
            // sprite.
            if (theScene.activeExtraMode == ExtraMode.emShield)
            {
                spriteExtra.Draw(gameTime, spriteBatch, new Vector2(p_pos.X - 64, p_pos.Y - 74), SpriteEffects.None, 1.0f, 0.0f, Vector2.Zero, Color.White);
            }
        }
    }
}
