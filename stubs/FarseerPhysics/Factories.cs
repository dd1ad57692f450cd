// Stand-in for Farseer Physics (see ConvertUnits.cs): bodies and joints made from shapes. Every
// new body is static until its caller changes BodyType.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        public static Body CreateEdge(World world, Vector2 start, Vector2 end)
        {
            Body body = new Body(world);
            body.AddFixture(new[] { start, end }, 0f, 0f);
            return body;
        }

        public static Body CreateRectangle(World world, float width, float height, float density)
        {
            Body body = new Body(world);
            float x = width / 2f, y = height / 2f;
            body.AddFixture(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) }, 0f, density);
            return body;
        }

        /// <summary>A body of several convex polygons.</summary>
        public static Body CreateCompoundPolygon(World world, List<Vertices> list, float density)
        {
            Body body = new Body(world);
            foreach (Vertices vertices in list)
                body.AddFixture(vertices.ToArray(), 0f, density);
            return body;
        }

        public static Body CreateCircle(World world, float radius, float density)
        {
            Body body = new Body(world);
            body.AddFixture(new[] { Vector2.Zero }, radius, density);
            return body;
        }
    }

    public static class JointFactory
    {
        /// <summary>Pins the point anchor of bodyB (in its own coordinates) to bodyA where it is
        /// now.</summary>
        public static Joint CreateRevoluteJoint(World world, Body bodyA, Body bodyB, Vector2 anchor)
        {
            Joint joint = new Joint(bodyA, bodyB, bodyA.GetLocalPoint(bodyB.GetWorldPoint(anchor)), anchor);
            world.JointList.Add(joint);
            return joint;
        }
    }
}
