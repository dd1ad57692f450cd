// Stand-in for Farseer Physics (see ConvertUnits.cs): bodies, their shapes, contacts and joints.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    public enum BodyType { Static, Kinematic, Dynamic }

    /// <summary>
    /// This stub names only a few categories, while Farseer's Category defines every bit from Cat1
    /// to Cat31.
    /// </summary>
    [Flags]
    public enum Category
    {
        None = 0,
        All = int.MaxValue,
        Cat1 = 1,
        Cat2 = 1 << 1,
        Cat10 = 1 << 9,
        Cat12 = 1 << 11,
        Cat16 = 1 << 15,
        Cat30 = 1 << 29,
        Cat31 = 1 << 30
    }

    /// <summary>Runs when two fixtures start to touch; false cancels the contact.</summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contacts.Contact contact);

    /// <summary>One shape of a body: a circle (one point and a radius), an edge (two points) or
    /// a convex polygon, in the body's own coordinates.</summary>
    public class Fixture
    {
        internal readonly Vector2[] Points;
        internal readonly float Radius;

        internal Fixture(Body body, Vector2[] points, float radius)
        {
            Body = body;
            Points = points;
            Radius = radius;
        }

        public Body Body { get; private set; }

        public Category CollisionCategories { get; set; } = Category.Cat1;

        public Category CollidesWith { get; set; } = Category.All;
    }

    public class Body
    {
        internal readonly List<Fixture> Fixtures = new List<Fixture>();
        private readonly List<Body> ignored = new List<Body>();
        internal float Mass;

        public Body(World world)
        {
            World = world;
            world.BodyList.Add(this);
        }

        public World World { get; private set; }

        public Vector2 Position { get; set; }

        public float Rotation { get; set; }

        public Vector2 LinearVelocity { get; set; }

        public BodyType BodyType { get; set; }

        public bool Enabled { get; set; } = true;

        public object UserData { get; set; }

        public float Restitution { get; set; }

        public float Friction { get; set; }

        public bool FixedRotation { get; set; }

        public bool IgnoreGravity { get; set; }

        public bool IsBullet { get; set; }

        /// <summary>
        /// Starts false in this stub, unlike Farseer, where a new body is allowed to sleep by
        /// default.
        /// </summary>
        public bool SleepingAllowed { get; set; }

        public Category IgnoreCCDWith { get; set; }

        public Category CollisionCategories
        {
            get { return Fixtures.Count > 0 ? Fixtures[0].CollisionCategories : Category.Cat1; }
            set { foreach (Fixture f in Fixtures) f.CollisionCategories = value; }
        }

        public Category CollidesWith
        {
            get { return Fixtures.Count > 0 ? Fixtures[0].CollidesWith : Category.All; }
            set { foreach (Fixture f in Fixtures) f.CollidesWith = value; }
        }

        public event OnCollisionEventHandler OnCollision;

        internal float InverseMass
        {
            get { return BodyType == BodyType.Dynamic ? 1f / Math.Max(Mass, 0.0001f) : 0f; }
        }

        internal void AddFixture(Vector2[] points, float radius, float density)
        {
            Fixtures.Add(new Fixture(this, points, radius));
            Mass += density * Collision.Area(points, radius);
        }

        public void IgnoreCollisionWith(Body other)
        {
            ignored.Add(other);
        }

        internal bool Ignores(Body other)
        {
            return ignored.Contains(other) || other.ignored.Contains(this);
        }

        public void ApplyLinearImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse * InverseMass;
        }

        public Vector2 GetWorldPoint(Vector2 localPoint)
        {
            return Position + Vector2.Transform(localPoint, Matrix.CreateRotationZ(Rotation));
        }

        public Vector2 GetLocalPoint(Vector2 worldPoint)
        {
            return Vector2.Transform(worldPoint - Position, Matrix.CreateRotationZ(-Rotation));
        }

        /// <summary>Runs every OnCollision handler; the contact goes ahead only if all agree.</summary>
        internal bool RaiseCollision(Fixture mine, Fixture other, Contacts.Contact contact)
        {
            bool enabled = true;
            if (OnCollision != null)
                foreach (OnCollisionEventHandler handler in OnCollision.GetInvocationList())
                    enabled = handler(mine, other, contact) && enabled;
            return enabled;
        }

        /// <summary>Takes the body out of its world.</summary>
        public void Dispose()
        {
            if (World != null)
                World.RemoveBody(this);
            World = null;
        }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
        }

        public Fixture FixtureA { get; private set; }

        public Fixture FixtureB { get; private set; }
    }
}

namespace FarseerPhysics.Dynamics.Joints
{
    /// <summary>A revolute joint: a point of BodyB pinned to a point of BodyA. Pinned bodies move
    /// as one; each keeps its own rotation.</summary>
    public class Joint
    {
        internal readonly Body BodyA, BodyB;
        internal readonly Vector2 LocalAnchorA, LocalAnchorB;

        internal Joint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
            LocalAnchorA = localAnchorA;
            LocalAnchorB = localAnchorB;
        }

        public bool Enabled { get; set; } = true;

        public bool CollideConnected { get; set; }
    }
}
