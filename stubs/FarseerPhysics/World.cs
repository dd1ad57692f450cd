// Stand-in for Farseer Physics (see ConvertUnits.cs): the world steps its enabled bodies. Bodies
// pinned together by enabled joints move as one group: a group with a static or kinematic body
// follows that body, any other group moves with the mean momentum of its members. A fast step is
// split into up to eight moves of at most 5 pixels, with the contacts checked after each.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    public class World
    {
        private const float MaxMovePerCheck = 0.05f;
        private const float RestingSpeed = 0.5f;
        /// <summary>Bodies are left overlapping by this much, so a resting contact stays one
        /// contact.</summary>
        private const float Slop = 0.005f;

        private readonly Vector2 gravity;
        private HashSet<Tuple<Fixture, Fixture>> touching = new HashSet<Tuple<Fixture, Fixture>>();

        public List<Body> BodyList = new List<Body>();

        public List<Joint> JointList = new List<Joint>();

        public World(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        public void RemoveBody(Body body)
        {
            BodyList.Remove(body);
            JointList.RemoveAll(j => j.BodyA == body || j.BodyB == body);
        }

        public void RemoveJoint(Joint joint)
        {
            JointList.Remove(joint);
        }

        public void Clear()
        {
            BodyList.Clear();
            JointList.Clear();
            touching.Clear();
        }

        private bool IsLive(Body body)
        {
            return body.Enabled && body.World == this;
        }

        public void Step(float dt)
        {
            if (dt <= 0f)
                return;
            List<Body> bodies = BodyList.Where(IsLive).ToList();
            foreach (Body body in bodies)
                if (body.BodyType == BodyType.Dynamic && !body.IgnoreGravity)
                    body.LinearVelocity += gravity * dt;

            Dictionary<Body, List<Body>> groups = MakeGroups(bodies);
            float fastest = bodies.Where(b => b.BodyType != BodyType.Static).Select(b => b.LinearVelocity.Length()).DefaultIfEmpty(0f).Max();
            // Contacts are checked only after each of at most eight moves, so a body that travels
            // more than eight times 5 pixels in one step can pass through a thin shape. Farseer
            // instead runs continuous (time of impact) collision for dynamic bodies against static
            // ones.
            int checks = (int)MathHelper.Clamp((float)Math.Ceiling(fastest * dt / MaxMovePerCheck), 1f, 8f);
            List<List<Body>> pinned = groups.Values.Distinct().Where(g => g.Count > 1).ToList();
            HashSet<Tuple<Fixture, Fixture>> refused = new HashSet<Tuple<Fixture, Fixture>>();
            for (int i = 0; i < checks; i++)
            {
                foreach (Body body in bodies)
                    if (body.BodyType != BodyType.Static && groups[body][0] == body)
                        body.Position += body.LinearVelocity * (dt / checks);
                foreach (List<Body> group in pinned)
                    Pin(group);
                Collide(bodies, groups, refused);
            }
        }

        private List<Joint> LiveJoints(Body body)
        {
            return JointList.Where(j => j.Enabled && (j.BodyA == body || j.BodyB == body) && IsLive(j.BodyA) && IsLive(j.BodyB)).ToList();
        }

        /// <summary>Finds the groups of pinned bodies and gives every member the group's velocity.
        /// A group is led by its static or kinematic member, if it has one; the others are placed
        /// by their pins, each after the member it hangs on.</summary>
        private Dictionary<Body, List<Body>> MakeGroups(List<Body> bodies)
        {
            Dictionary<Body, List<Body>> groups = new Dictionary<Body, List<Body>>();
            foreach (Body start in bodies)
            {
                if (groups.ContainsKey(start))
                    continue;
                Body leader = Connected(start).FirstOrDefault(b => b.BodyType != BodyType.Dynamic);
                List<Body> group = Connected(leader ?? start);
                Vector2 velocity = leader != null ? leader.LinearVelocity
                    : group.Aggregate(Vector2.Zero, (sum, b) => sum + b.LinearVelocity * b.Mass) / Math.Max(group.Sum(b => b.Mass), 0.0001f);
                if (leader != null && leader.BodyType == BodyType.Static)
                    velocity = Vector2.Zero;
                foreach (Body body in group)
                {
                    if (body.BodyType == BodyType.Dynamic)
                        body.LinearVelocity = velocity;
                    groups[body] = group;
                }
            }
            return groups;
        }

        private List<Body> Connected(Body first)
        {
            List<Body> group = new List<Body> { first };
            for (int i = 0; i < group.Count; i++)
                foreach (Joint joint in LiveJoints(group[i]))
                    foreach (Body other in new[] { joint.BodyA, joint.BodyB })
                        if (!group.Contains(other))
                            group.Add(other);
            return group;
        }

        private void Pin(List<Body> group)
        {
            for (int i = 0; i < group.Count; i++)
                foreach (Joint joint in LiveJoints(group[i]))
                {
                    bool fromA = joint.BodyA == group[i];
                    Body other = fromA ? joint.BodyB : joint.BodyA;
                    if (group.IndexOf(other) <= i)
                        continue;
                    Vector2 anchor = fromA ? joint.BodyA.GetWorldPoint(joint.LocalAnchorA) : joint.BodyB.GetWorldPoint(joint.LocalAnchorB);
                    other.Position += anchor - other.GetWorldPoint(fromA ? joint.LocalAnchorB : joint.LocalAnchorA);
                }
        }

        private bool Joined(Body a, Body b)
        {
            return JointList.Any(j => !j.CollideConnected && ((j.BodyA == a && j.BodyB == b) || (j.BodyA == b && j.BodyB == a)));
        }

        /// <summary>Checks every pair of shapes. A contact that begins asks both bodies' OnCollision
        /// handlers; one they refuse is skipped for the rest of this step and asked again in the
        /// next.</summary>
        private void Collide(List<Body> bodies, Dictionary<Body, List<Body>> groups, HashSet<Tuple<Fixture, Fixture>> refused)
        {
            HashSet<Tuple<Fixture, Fixture>> now = new HashSet<Tuple<Fixture, Fixture>>();
            for (int i = 0; i < bodies.Count; i++)
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    Body a = bodies[i], b = bodies[j];
                    if (a.BodyType != BodyType.Dynamic && b.BodyType != BodyType.Dynamic)
                        continue;
                    foreach (Fixture fa in a.Fixtures)
                        foreach (Fixture fb in b.Fixtures)
                        {
                            Vector2 normal;
                            float depth;
                            if (!IsLive(a) || !IsLive(b) || (fa.CollidesWith & fb.CollisionCategories) == 0 || (fb.CollidesWith & fa.CollisionCategories) == 0
                                || a.Ignores(b) || Joined(a, b) || !Collision.Overlap(fa, fb, out normal, out depth))
                                continue;
                            Tuple<Fixture, Fixture> pair = Tuple.Create(fa, fb);
                            if (refused.Contains(pair))
                                continue;
                            if (!touching.Contains(pair))
                            {
                                Contact contact = new Contact(fa, fb);
                                bool enabledA = a.RaiseCollision(fa, fb, contact);
                                if (!(b.RaiseCollision(fb, fa, contact) && enabledA))
                                {
                                    refused.Add(pair);
                                    continue;
                                }
                            }
                            now.Add(pair);
                            if (IsLive(a) && IsLive(b) && groups[a] != groups[b])
                                Separate(groups[a], groups[b], a, b, normal, depth);
                        }
                }
            touching = now;
        }

        /// <summary>Pushes the two groups apart along the normal (from a to b) and removes their
        /// speed into each other, keeping a part of it as a bounce.</summary>
        private static void Separate(List<Body> groupA, List<Body> groupB, Body a, Body b, Vector2 normal, float depth)
        {
            float wa = GroupInverseMass(groupA), wb = GroupInverseMass(groupB);
            if (wa + wb == 0f)
                return;
            Vector2 push = normal * (Math.Max(depth - Slop, 0f) / (wa + wb));
            Vector2 dvA = Vector2.Zero, dvB = Vector2.Zero;
            // Only the speed along the normal is changed here. No friction is applied and no body
            // is turned, whereas Farseer's contact solver also applies the fixtures' friction and
            // the torque from the contact point.
            float speed = Vector2.Dot(b.LinearVelocity - a.LinearVelocity, normal);
            if (speed < 0f)
            {
                // A closing speed under 0.5 simulation units per second gives no bounce, where
                // Farseer's velocity threshold for restitution is 1 unit per second.
                float restitution = -speed < RestingSpeed ? 0f : Math.Max(a.Restitution, b.Restitution);
                float impulse = -(1f + restitution) * speed / (wa + wb);
                dvA = -normal * impulse * wa;
                dvB = normal * impulse * wb;
            }
            foreach (Body body in groupA)
                if (body.BodyType == BodyType.Dynamic)
                {
                    body.Position -= push * wa;
                    body.LinearVelocity += dvA;
                }
            foreach (Body body in groupB)
                if (body.BodyType == BodyType.Dynamic)
                {
                    body.Position += push * wb;
                    body.LinearVelocity += dvB;
                }
        }

        private static float GroupInverseMass(List<Body> group)
        {
            if (group.Any(b => b.BodyType != BodyType.Dynamic))
                return 0f;
            return 1f / Math.Max(group.Sum(b => b.Mass), 0.0001f);
        }
    }
}
