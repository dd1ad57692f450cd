// Stand-in for Farseer Physics (see ConvertUnits.cs): a polygon outline.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
    }
}
