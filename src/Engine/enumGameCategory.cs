using System;
using FarseerPhysics.Dynamics;

namespace Engine
{
    [Flags]
    public enum enumGameCategory
    {
        ENEMY = 1, SIDES = 2, GROUND = 4, BULLET = 8
    }

    public static class GameCategoryExtensions
    {
        /// <summary>
        /// Enemies are Cat10, the floor and side walls Cat1, the player's bullets Cat31 and
        /// rockets Cat30.
        /// </summary>
        public static Category ToCategory(this enumGameCategory pCategory)
        {
            Category category = Category.None;
            if (pCategory.HasFlag(enumGameCategory.ENEMY))
                category |= Category.Cat10;
            if (pCategory.HasFlag(enumGameCategory.SIDES) || pCategory.HasFlag(enumGameCategory.GROUND))
                category |= Category.Cat1;
            if (pCategory.HasFlag(enumGameCategory.BULLET))
                category |= Category.Cat30 | Category.Cat31;
            return category;
        }
    }
}
