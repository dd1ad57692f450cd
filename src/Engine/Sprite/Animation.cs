/*
 * Describes a sprite strip of square frames laid side by side in one texture, with a time per
 * frame and a looping flag, for AnimationPlayer to step through.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Sprite
{
    public class Animation
    {
        Texture2D texture;
        float frameTime;
        bool isLooping;
        public Texture2D Texture
        {
            get { return texture; }
        }

        public float FrameTime
        {
            get
            {
                return frameTime;
            }
            set
            {
                frameTime = value;
            }
        }
        public bool IsLooping
        {
            get
            {
                return isLooping;
            }
        }
        /// <summary>
        /// Each frame is as wide as the texture is tall, so a 512 by 64 texture holds 8 frames.
        /// </summary>
        public int FrameCount
        {
            get
            {
                return Texture.Width / FrameWidth;
            }
        }

        public int FrameWidth
        {
            get
            {
                return Texture.Height;
            }
        }
        public int FrameHeight
        {
            get
            {
                return Texture.Height;
            }
        }

        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
        }

    }
}
