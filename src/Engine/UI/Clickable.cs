/*
 * Adds touch hit testing and press, release and click events to a game component occupying a
 * screen rectangle. Each round, StartHandleInput moves the touch flag into wasTouching,
 * CheckHandleInput sets it on a hit, and EndHandleInput raises events from the two flags. A click
 * is a release: touching in the previous round, not in this one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Engine.UI
{
    public class Clickable : DrawableGameComponent
    {
        public event EventHandler OnClick;
        public event EventHandler OnTouching;
        public event EventHandler OnStopTouching;

        public SoundEffect Sound { get; set; }

        /// <summary>
        /// Kept equal to rectangle by every position setter; hit tests use this copy.
        /// </summary>
        private Rectangle localRectangle;
        private Rectangle rectangle;
        public bool wasTouching;
        private bool isTouching;

        public bool IsTouching
        {
            get { return isTouching; }
        }

        public bool IsClicked
        {
            get
            {
                // True in the round in which a finger has just left the button.
                return wasTouching && !isTouching;
            }
        }

        public Rectangle Rectangle
        {
            get { return rectangle; }
        }

        protected new GameEngine Game
        {
            get { return (GameEngine)base.Game; }
        }

        public Clickable(GameEngine game, Rectangle targetRectangle)
            : base(game)
        {
            rectangle = targetRectangle;
            localRectangle = targetRectangle;

            isTouching = false;
            wasTouching = false;

        }

        public void UpdatePosition(int x, int y)
        {
            var tempRect = new Rectangle(x, y, rectangle.Width, rectangle.Height);
            rectangle = tempRect;
            localRectangle = tempRect;
        }

        public void UpdatePosition(Rectangle rec)
        {
            rectangle = rec;
            localRectangle = rec;

        }

        public Vector2 GetPosition()
        {
            return new Vector2(rectangle.X, rectangle.Y);
        }

        public int GetPositionY()
        {
            return rectangle.Y;
        }

        public int GetPositionX()
        {
            return rectangle.X;
        }

        public void UpdatePositionX(int x)
        {
            var tempRect = new Rectangle(x, rectangle.Y, rectangle.Width, rectangle.Height);
            rectangle = tempRect;
            localRectangle = tempRect;
        }

        public void UpdatePositionY(int y)
        {
            // Rectangle is a struct, so Y is set in place on both copies.
            rectangle.Y = y;
            localRectangle.Y = y;
        }

        public void StartHandleInput()
        {
            wasTouching = isTouching;
            isTouching = false;
        }

        /// <summary>
        /// Divides by the camera's Zoomx and Zoom and tests a 10 by 10 box around the result:
        /// 400,300 with Zoomx 2 and Zoom 1.5 becomes 200,200 and the box 195,195,10,10. A hit is
        /// never cleared here, so later calls in the round also return true.
        /// </summary>
        public bool CheckHandleInput(Vector2 pPosition)
        {
            // Convert the finger position on the screen to world space
            var positionX = Convert.ToInt32(pPosition.X / Engine.Camera.Instance.Zoomx);
            var positionY = Convert.ToInt32(pPosition.Y / Engine.Camera.Instance.Zoom);

            if (localRectangle.Intersects(new Rectangle(positionX - 5, positionY - 5, 10, 10)))
            {
                isTouching = true;
            }
            return isTouching;
        }

        public void EndHandleInput()
        {
            if (isTouching)
            {
                if (OnTouching != null)
                {
                    OnTouching(this, null);
                }
            }
            else if (wasTouching)
            {
                if (OnStopTouching != null)
                {
                    OnStopTouching(this, null);
                }
            }

            // Flags are reset before the sound and OnClick run, so the same release is not
            // reported twice.
            if (wasTouching == true && isTouching == false)
            {
                if (OnClick != null)
                {
                    wasTouching = false;
                    isTouching = false;
                    if (this.Sound != null)
                    {
                        Game.PlaySound(this.Sound);
                    }

                    OnClick(this, null);
                }
            }
        }
    }
}
