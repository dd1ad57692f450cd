/*
 * Plain data for screen animations: AnimElement describes one effect on a target object, and
 * AnimationObjectContainer is one such target, whose Pos and Zoom TextObject reads back.
 */
using Microsoft.Xna.Framework;


namespace Engine.Sprite
{
    public class AnimElement
    {
        public enumAnimType AnimationType { get; set; }
        public object Elemement { get; set; }
        public float Speed { get; set; }
        public Vector2 StartPos { get; set; }
        public Vector2 EndPos { get; set; }
        public bool IsDone { get; set; }
        public bool IsReverse = false;
        public bool IsLoop = false;
        public bool IsFirstcontact { get; set; }

    }

    public class AnimationObjectContainer
    {
        public Vector2 Pos { get; set; }
        public float Zoom { get; set; }

    }

}
