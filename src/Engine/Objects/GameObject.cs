using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Scenes;

namespace Engine.Objects
{
    /// <summary>
    /// Base of every enemy and item in a level. Pooled objects are handed out while IsActive is
    /// false; IsNasted tells the scene to deactivate the object and free its slot.
    /// </summary>
    public class GameObject
    {
        protected GameEngine theGame;
        protected World theWorld;
        protected WorldScene theScene;

        public bool IsActive { get; set; }
        public bool IsNasted { get; set; }
        public bool IsDied { get; set; }
        public bool IsExplosive { get; set; }
        public bool IsOnGround { get; set; }
        public bool IsForezen { get; set; }
        public float Life { get; set; }
        public float TotalLife { get; set; }
        /// <summary>
        /// In display pixels.
        /// </summary>
        public Vector2 Position { get; set; }

        public GameObject(GameEngine pTheGame, World pWorld, WorldScene pScene)
        {
            theGame = pTheGame;
            theWorld = pWorld;
            theScene = pScene;
            IsActive = true;
        }

        /// <summary>
        /// A frozen object thaws once the scene's frozen time has run out.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (IsForezen && theScene.wait_frozenwaves <= 0)
                IsForezen = false;
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Returns the object to its pool, ready to be used again.
        /// </summary>
        public virtual void Deactivate()
        {
            IsActive = false;
            IsNasted = false;
            IsDied = false;
            IsOnGround = false;
            IsForezen = false;
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Subclasses take the damage from Life themselves.
        /// </summary>
        public virtual void Hit(float pDamage)
        {
        }

        public virtual void Kill()
        {
            IsDied = true;
        }

        public virtual void SetObjectOnGround()
        {
            IsOnGround = true;
        }

        public virtual void SetFrozen()
        {
            IsForezen = true;
        }
    }
}
