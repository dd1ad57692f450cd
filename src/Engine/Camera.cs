/*
 * Keeps one lazily created Camera shared across the program, holding a screen rectangle, graphics
 * device, two zoom values, a polygon origin and a player movement type as public fields that
 * callers set and read directly.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Engine.Objects.Player;
using Microsoft.Xna.Framework.Input.Touch;
using Engine.Sprite;


namespace Engine
{
    public class Camera
    {


        private static Camera instance;
        public Rectangle ScreenPosRec;
        public GraphicsDevice gdevice;
        public float Zoom;
        public float Zoomx;
        public Vector2 CompoundPolygonOrigin;
        public PlayerMovementType MovementType;

        public static Camera Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Camera();
                }

                return instance;
            }
        }

        /// <summary>
        /// Only clears the reference; the next Instance read builds a fresh Camera with all fields
        /// back at their defaults.
        /// </summary>
        public static void DisposeInstance()
        {
            instance = null;
        }


    }
}
