/*
 * Holds the convex polygons and planes that GARVEDEX_Node sorts and cuts. Each polygon takes its
 * plane from its first three vertices, so reversing the vertex order turns it inside out.
 * SplitPolygon files a polygon into one of four lists the caller passes in: Build passes the
 * node's own list for both coplanar cases, and ClipPolygons sends same-facing coplanar polygons
 * with the front ones and opposite-facing ones with the back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALMEREL
{
    /// <summary>
    /// A convex, planar polygon; its vertices are positions, wound so that the plane's normal
    /// points out of the solid.
    /// </summary>
    public class GARVEDEX_Polygon
    {
        public readonly List<Vector3> vertices;
        public readonly GARVEDEX_Plane plane;

        /// <summary>
        /// Keeps the given list itself, not a copy, and needs at least three vertices, since the
        /// plane comes from the first three.
        /// </summary>
        public GARVEDEX_Polygon(List<Vector3> vertices)
        {
            this.vertices = vertices;
            plane = new GARVEDEX_Plane(vertices[0], vertices[1], vertices[2]);
        }

        public GARVEDEX_Polygon Flipped()
        {
            // Copies first so the original keeps its winding; the reversed order makes the new
            // plane's normal point the other way.
            List<Vector3> reversed = new List<Vector3>(vertices);
            reversed.Reverse();
            return new GARVEDEX_Polygon(reversed);
        }
    }

    /// <summary>
    /// The plane n·p = w; RalmeRelBool.k_Epsilon is how far off it a point still lies on it.
    /// </summary>
    public class GARVEDEX_Plane
    {
        const int Coplanar = 0, Front = 1, Back = 2, Spanning = 3;

        public readonly Vector3 normal;
        public readonly float w;

        public GARVEDEX_Plane(Vector3 a, Vector3 b, Vector3 c)
        {
            // The normal follows the winding by the right-hand rule; w is then the plane's signed
            // distance from the origin along that normal.
            normal = Vector3.Cross(b - a, c - a).normalized;
            w = Vector3.Dot(normal, a);
        }

        GARVEDEX_Plane(Vector3 normal, float w)
        {
            this.normal = normal;
            this.w = w;
        }

        public GARVEDEX_Plane Flipped()
        {
            return new GARVEDEX_Plane(-normal, -w);
        }

        /// <summary>
        /// Sorts polygon by this plane: into the coplanar lists by the way it faces, into front or
        /// back, or split in two across the plane.
        /// </summary>
        public void SplitPolygon(GARVEDEX_Polygon polygon, List<GARVEDEX_Polygon> coplanarFront, List<GARVEDEX_Polygon> coplanarBack, List<GARVEDEX_Polygon> front, List<GARVEDEX_Polygon> back)
        {
            int polygonType = 0;
            int[] types = new int[polygon.vertices.Count];
            for (int i = 0; i < types.Length; i++)
            {
                float t = Vector3.Dot(normal, polygon.vertices[i]) - w;
                types[i] = t < -RalmeRelBool.k_Epsilon ? Back : t > RalmeRelBool.k_Epsilon ? Front : Coplanar;
                // Front is 1 and Back is 2, so the OR gives Spanning (3) only when vertices lie on
                // both sides; coplanar vertices add nothing.
                polygonType |= types[i];
            }

            switch (polygonType)
            {
                case Coplanar:
                    (Vector3.Dot(normal, polygon.plane.normal) > 0 ? coplanarFront : coplanarBack).Add(polygon);
                    break;
                case Front:
                    front.Add(polygon);
                    break;
                case Back:
                    back.Add(polygon);
                    break;
                default:
                    List<Vector3> f = new List<Vector3>(), b = new List<Vector3>();
                    for (int i = 0; i < types.Length; i++)
                    {
                        // Edge i to j, where j wraps to 0 after the last vertex; a coplanar vertex
                        // has gone into both pieces above.
                        int j = (i + 1) % types.Length;
                        Vector3 vi = polygon.vertices[i], vj = polygon.vertices[j];
                        if (types[i] != Back)
                        {
                            f.Add(vi);
                        }
                        if (types[i] != Front)
                        {
                            b.Add(vi);
                        }
                        if ((types[i] | types[j]) == Spanning)
                        {
                            // Only an edge from Front to Back, or the reverse, is cut. With normal
                            // (0,1,0), w 0, vi at y -1 and vj at y 3: t = (0 - (-1)) / 4 = 0.25,
                            // giving a point at y 0 that goes into both pieces.
                            float t = (w - Vector3.Dot(normal, vi)) / Vector3.Dot(normal, vj - vi);
                            Vector3 v = Vector3.Lerp(vi, vj, t);
                            f.Add(v);
                            b.Add(v);
                        }
                    }
                    // A piece with fewer than three vertices is dropped.
                    if (f.Count >= 3)
                    {
                        front.Add(new GARVEDEX_Polygon(f));
                    }
                    if (b.Count >= 3)
                    {
                        back.Add(new GARVEDEX_Polygon(b));
                    }
                    break;
            }
        }
    }
}
