/*
 * Extension that reports whether a touch collection holds any finger currently down, counting
 * Pressed or Moved locations; an empty collection gives false.
 */
using System;
using Microsoft.Xna.Framework.Input.Touch;

namespace Engine
{
    public static class TouchCollectionExtensions
    {
        public static Boolean AnyTouch(this TouchCollection touchState)
        {
            foreach (var item in touchState)
            {
                if (item.State == TouchLocationState.Pressed || item.State == TouchLocationState.Moved)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
