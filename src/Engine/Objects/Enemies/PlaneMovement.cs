/*
 * Stores one step of enemy plane movement: a target position, a speed and a wait time.
 */
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using Engine;
using FarseerPhysics;

namespace Engine.Objects.Enemies
{
    public class PlaneMovement
    {
        public Vector2 pos { get; set; }
        public float speed { get; set; }
        public float waitTime { get; set; }

        public PlaneMovement(Vector2 pPos,float pSpeed,float pWaitTime)
        {
            // The position is converted to simulation units here, so callers must not convert pos
            // again.
            pos = ConvertUnits.ToSimUnits(pPos);
            speed = pSpeed;
            waitTime = pWaitTime;
        }

    }
}
