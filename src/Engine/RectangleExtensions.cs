/*
 * Extension helpers that turn XNA Rectangles into points and signed overlap depths, computed in
 * floats so that odd sizes give half-pixel centres.
 */
using Microsoft.Xna.Framework;
using System;

namespace Engine
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Returns how far A overlaps B on each axis, with the sign giving the direction to push A
        /// out. For example, A (0,0,10,10) and B (5,0,10,10) have centre distances -5 and 0, which
        /// give depths -5 and -10. Rectangles that only touch at their edges count as not
        /// intersecting.
        /// </summary>
        public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
        {
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;
            	
            Vector2 centerA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
            Vector2 centerB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);
            float distanceX = centerA.X - centerB.X;
	        float distanceY = centerA.Y - centerB.Y;
	        float minDistanceX = halfWidthA + halfWidthB;
	        float minDistanceY = halfHeightA + halfHeightB;
	        	
	        // if we are not intersecting at all, return (0, 0)
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
		        return Vector2.Zero;
	        	
	        // calculate and return intersection depths
	        float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
	        float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
	        return new Vector2(depthX, depthY);
        }

        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            // A width of 5 at X 0 gives x 2.5, on the bottom edge.
            Vector2 pos = new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
            return pos;
        }

        public static Vector2 GetCenter(this Rectangle rect)
        {
            Vector2 pos = new Vector2(rect.X + rect.Width / 2.0f, rect.Y + rect.Height / 2.0f);
            return pos;
        }

        public static Vector2 GetTopLeft(this Rectangle rect)
        {
            Vector2 pos = new Vector2(rect.X, rect.Y);
            return pos;
        }
    }
}
