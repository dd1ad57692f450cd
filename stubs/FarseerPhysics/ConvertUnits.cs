// Stand-in for Farseer Physics (FarseerPhysics.*), which no package registry serves: a small 2D
// physics written from the game's own calls. One fixed ratio converts display pixels to
// simulation metres and back.
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    public static class ConvertUnits
    {
        private const float DisplayUnitsPerSimUnit = 100f;

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToSimUnits(float x, float y)
        {
            return new Vector2(x, y) / DisplayUnitsPerSimUnit;
        }
    }
}
