using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Helper
{
    public static class PhysicHelper
    {
        /// <summary>
        /// A body in the outline of the texture's opaque pixels (see Engine.Farseer.PhysicHelper).
        /// </summary>
        public static Body CreateBodyFromImage(World pWorld, Texture2D pTexture, float pDensity)
        {
            return Farseer.PhysicHelper.CreateBodyFromVertices(pWorld, Farseer.PhysicHelper.GetVercitiesFromImage(pTexture, 1f), pDensity);
        }
    }
}
