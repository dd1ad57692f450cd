// Stand-in for Farseer Physics (see ConvertUnits.cs): shape areas and overlap tests between
// circles, edges and convex polygons.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    internal static class Collision
    {
        internal static float Area(Vector2[] points, float radius)
        {
            if (radius > 0f)
                return MathHelper.Pi * radius * radius;
            float area = 0f;
            for (int i = 0; i < points.Length; i++)
            {
                Vector2 p = points[i], q = points[(i + 1) % points.Length];
                area += p.X * q.Y - q.X * p.Y;
            }
            return Math.Abs(area) / 2f;
        }

        private static Vector2[] WorldPoints(Fixture fixture)
        {
            Vector2[] points = new Vector2[fixture.Points.Length];
            for (int i = 0; i < points.Length; i++)
                points[i] = fixture.Body.GetWorldPoint(fixture.Points[i]);
            return points;
        }

        /// <summary>True when the two shapes overlap; normal is the unit direction from a to b and
        /// depth how far b must move along it to be clear of a.</summary>
        internal static bool Overlap(Fixture a, Fixture b, out Vector2 normal, out float depth)
        {
            Vector2[] pa = WorldPoints(a), pb = WorldPoints(b);
            // Farseer, like Box2D, collides each pair of shapes into a contact manifold with up to
            // two contact points, and gives polygons a thin skin radius. This stub returns only
            // one normal and one depth for the pair, and it works from the polygon corners alone,
            // with no skin.
            if (a.Radius > 0f && b.Radius > 0f)
                return CircleCircle(pa[0], a.Radius, pb[0], b.Radius, out normal, out depth);
            if (b.Radius > 0f)
                return PolygonCircle(pa, pb[0], b.Radius, out normal, out depth);
            if (a.Radius > 0f)
            {
                bool hit = PolygonCircle(pb, pa[0], a.Radius, out normal, out depth);
                normal = -normal;
                return hit;
            }
            return PolygonPolygon(pa, pb, out normal, out depth);
        }

        private static bool CircleCircle(Vector2 ca, float ra, Vector2 cb, float rb, out Vector2 normal, out float depth)
        {
            Vector2 d = cb - ca;
            float distance = d.Length();
            normal = distance > 0f ? d / distance : -Vector2.UnitY;
            depth = ra + rb - distance;
            return depth > 0f;
        }

        private static bool PolygonCircle(Vector2[] polygon, Vector2 center, float radius, out Vector2 normal, out float depth)
        {
            Vector2 closest = polygon[0];
            int side = 0;
            bool inside = polygon.Length > 2;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 p = polygon[i], q = polygon[(i + 1) % polygon.Length];
                Vector2 edge = q - p;
                float t = edge == Vector2.Zero ? 0f : MathHelper.Clamp(Vector2.Dot(center - p, edge) / edge.LengthSquared(), 0f, 1f);
                Vector2 point = p + edge * t;
                if (Vector2.DistanceSquared(center, point) < Vector2.DistanceSquared(center, closest))
                    closest = point;
                int sign = Math.Sign(edge.X * (center - p).Y - edge.Y * (center - p).X);
                if (sign != 0 && side != 0 && sign != side)
                    inside = false;
                if (sign != 0)
                    side = sign;
            }
            Vector2 d = center - closest;
            float distance = d.Length();
            if (inside)
            {
                normal = distance > 0f ? -d / distance : -Vector2.UnitY;
                depth = radius + distance;
                return true;
            }
            normal = distance > 0f ? d / distance : -Vector2.UnitY;
            depth = radius - distance;
            return depth > 0f;
        }

        /// <summary>Separating axis test over the edge normals of both shapes; b is pushed the
        /// shorter way out along the axis of least overlap.</summary>
        private static bool PolygonPolygon(Vector2[] pa, Vector2[] pb, out Vector2 normal, out float depth)
        {
            normal = Vector2.Zero;
            depth = float.MaxValue;
            foreach (Vector2[] shape in new[] { pa, pb })
                for (int i = 0; i < (shape.Length == 2 ? 1 : shape.Length); i++)
                {
                    Vector2 edge = shape[(i + 1) % shape.Length] - shape[i];
                    if (edge == Vector2.Zero)
                        continue;
                    Vector2 axis = Vector2.Normalize(new Vector2(-edge.Y, edge.X));
                    float minA, maxA, minB, maxB;
                    Project(pa, axis, out minA, out maxA);
                    Project(pb, axis, out minB, out maxB);
                    if (maxA <= minB || maxB <= minA)
                        return false;
                    float forward = maxA - minB, backward = maxB - minA;
                    if (Math.Min(forward, backward) < depth)
                    {
                        depth = Math.Min(forward, backward);
                        normal = forward < backward ? axis : -axis;
                    }
                }
            return normal != Vector2.Zero;
        }

        private static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 p in points)
            {
                float d = Vector2.Dot(p, axis);
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }
    }
}
