/*
 * Builds one convex collision outline from a texture's opaque pixels. GetVercitiesFromImage
 * gathers the corners of each row's opaque span, ConvexHull reduces them to a hull, and Centroid
 * finds the hull's area centroid. The hull is then recentred on that centroid, scaled and
 * converted to simulation units. Each call also overwrites Camera.Instance.CompoundPolygonOrigin
 * with the centroid. CreateBodyFromVertices hands the outlines to
 * BodyFactory.CreateCompoundPolygon.
 */
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine.Farseer
{
    public static class PhysicHelper
    {
        /// <summary>
        /// Outlines the texture's opaque pixels with their convex hull, in simulation units and
        /// centred on the outline's centroid. The centroid, in simulation units from the
        /// texture's corner, is left in Camera.Instance.CompoundPolygonOrigin for drawing the
        /// texture over the body.
        /// </summary>
        public static List<Vertices> GetVercitiesFromImage(Texture2D pTexture, float pScale)
        {
            // GetData fills the array row by row, so pixel (x, y) sits at index y * Width + x.
            Color[] pixels = new Color[pTexture.Width * pTexture.Height];
            pTexture.GetData(pixels);
            List<Vector2> corners = new List<Vector2>();
            for (int y = 0; y < pTexture.Height; y++)
            {
                int left = -1, right = -1;
                for (int x = 0; x < pTexture.Width; x++)
                    if (pixels[y * pTexture.Width + x].A > 0)
                    {
                        if (left < 0)
                            left = x;
                        right = x;
                    }
                // Only each row's outermost opaque pixels count, so gaps inside a row vanish; a
                // row 2 that is opaque from x = 3 to 5 adds the cell corners (3,2), (3,3), (6,2)
                // and (6,3).
                if (left >= 0)
                    corners.AddRange(new[] { new Vector2(left, y), new Vector2(left, y + 1), new Vector2(right + 1, y), new Vector2(right + 1, y + 1) });
            }
            List<Vector2> hull = ConvexHull(corners);
            Vector2 centroid = Centroid(hull);
            Camera.Instance.CompoundPolygonOrigin = ConvertUnits.ToSimUnits(centroid * pScale);
            Vertices outline = new Vertices();
            outline.AddRange(hull.Select(p => ConvertUnits.ToSimUnits((p - centroid) * pScale)));
            // A fully transparent texture gives no corners, a zero centroid and an empty list.
            return hull.Count > 2 ? new List<Vertices> { outline } : new List<Vertices>();
        }

        public static Body CreateBodyFromVertices(World pWorld, List<Vertices> pVertices, float pDensity)
        {
            return BodyFactory.CreateCompoundPolygon(pWorld, pVertices, pDensity);
        }

        /// <summary>
        /// Andrew's monotone chain, without collinear points.
        /// </summary>
        private static List<Vector2> ConvexHull(List<Vector2> points)
        {
            List<Vector2> sorted = points.Distinct().OrderBy(p => p.X).ThenBy(p => p.Y).ToList();
            if (sorted.Count < 3)
                return sorted;
            List<Vector2> hull = new List<Vector2>();
            foreach (List<Vector2> pass in new[] { sorted, Enumerable.Reverse(sorted).ToList() })
            {
                List<Vector2> chain = new List<Vector2>();
                foreach (Vector2 p in pass)
                {
                    // Cross <= 0 means a right turn or a straight line, so the middle point is
                    // popped and collinear points leave the hull; for corners (0,0), (0,1), (1,0),
                    // (1,1) the two passes give (0,0), (1,0) and then (1,1), (0,1).
                    while (chain.Count >= 2 && Cross(chain[chain.Count - 2], chain[chain.Count - 1], p) <= 0)
                        chain.RemoveAt(chain.Count - 1);
                    chain.Add(p);
                }
                // Each chain's last point begins the other chain, so it is dropped here to keep it
                // only once.
                chain.RemoveAt(chain.Count - 1);
                hull.AddRange(chain);
            }
            return hull;
        }

        private static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        private static Vector2 Centroid(List<Vector2> polygon)
        {
            float area = 0f;
            Vector2 sum = Vector2.Zero;
            for (int i = 0; i < polygon.Count; i++)
            {
                Vector2 p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                float cross = p.X * q.Y - q.X * p.Y;
                area += cross;
                sum += (p + q) * cross;
            }
            // area holds twice the signed area, so sum / (3 * area) is the centroid; the unit
            // square gives area 2, sum (3,3) and centroid (0.5,0.5). Zero area, as for an empty
            // hull, gives the origin.
            return area == 0f ? Vector2.Zero : sum / (3f * area);
        }
    }
}
