/*
 * Steps through an Animation's frames as it is drawn, and reports when a non-looping animation
 * reaches its last frame. It is a struct, so its state lives wherever it is stored, and separate
 * copies advance separately.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Engine.Sprite
{

    struct AnimationPlayer
    {
        bool IsStartAnimation;
        bool isanimationcomplete;
        Animation animation;
        int frameIndex;
        float time;

        public bool IsVisible { get; set; }

        public bool IsAnimationComplete
        {
            get
            {
                return isanimationcomplete;
            }
            set
            {
                isanimationcomplete = value;
            }
        }

        public Animation Animation
        {
            get { return animation; }
        }

        public int FrameIndex
        {
            get { return frameIndex; }
            set { frameIndex = value; }
        }

        /// <summary>
        /// The bottom centre of one frame.
        /// </summary>
        public Vector2 Origin
        {
            get
            {
                if (this.Animation == null) return new Vector2(0,0);
                return new Vector2(this.Animation.FrameWidth / 2.0f, this.Animation.FrameHeight);
            }
        }

        public void PlayAnimation(Animation pAnimation, bool pIsStartAnimation)
        {
            IsVisible = true;
            IsStartAnimation = pIsStartAnimation;
            // Replaying the current animation keeps its frame and completion state, so this can be
            // called on every frame without restarting it.
            if (this.Animation == pAnimation) return;
            isanimationcomplete = false;
            animation = pAnimation;
            frameIndex = 0;
        }
        public void PlayAnimation(Animation pAnimation)
        {
            this.PlayAnimation(pAnimation, true);
        }

        public void ResetAnimation()
        {
            isanimationcomplete = false;
            frameIndex = 0;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, float pZoom, float pRotation, Vector2 pOrigin, Color pColor)
        {
            if (this.Animation == null)
                return;

            if (IsStartAnimation)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Leftover time carries over: with FrameTime 0.1 and 0.25 seconds elapsed, two
                // frames advance and 0.05 remains.
                while (time > this.Animation.FrameTime)
                {
                    time -= this.Animation.FrameTime;
                    if (this.Animation.IsLooping)
                    {
                        if (this.Animation.FrameCount>1)
                        {
                        frameIndex = (frameIndex + 1) % this.Animation.FrameCount;
                        }
                    }
                    else
                    {
                        // A non-looping animation stays on its last frame and is marked complete
                        // there; the flag stays set until ResetAnimation, a new animation or the
                        // setter clears it.
                        frameIndex = Math.Min(frameIndex + 1, this.Animation.FrameCount - 1);
                        if (frameIndex == this.Animation.FrameCount - 1) isanimationcomplete = true;
                    }
                }
            }
            else
            {
                // With IsStartAnimation false, the first frame is held.
                frameIndex = 0;
            }

            if (IsVisible)
            {
                // The source rectangle selects frame FrameIndex as a square whose side is the
                // texture height.
                spriteBatch.Draw(this.Animation.Texture, position, new Rectangle(this.FrameIndex * this.Animation.Texture.Height, 0, this.Animation.Texture.Height, this.Animation.Texture.Height), pColor, pRotation, pOrigin, pZoom, spriteEffects, 0.0f);
            }

        }
    }

}
