using System.Collections.Generic;

namespace RALMEREL
{
    /// <summary>
    /// A BSP tree of polygons: each node splits space by a plane, with the polygons on that plane,
    /// a front subtree and a back subtree.
    /// </summary>
    public class GARVEDEX_Node
    {
        List<GARVEDEX_Polygon> polygons = new List<GARVEDEX_Polygon>();
        GARVEDEX_Plane plane;
        GARVEDEX_Node front;
        GARVEDEX_Node back;

        public GARVEDEX_Node(List<GARVEDEX_Polygon> list)
        {
            Build(list);
        }

        GARVEDEX_Node()
        {
        }

        // The booleans work on the trees given, and return the first one holding the result.
        public static GARVEDEX_Node Union(GARVEDEX_Node a, GARVEDEX_Node b)
        {
            a.ClipTo(b);
            b.ClipTo(a);
            b.Invert();
            b.ClipTo(a);
            b.Invert();
            a.Build(b.AllPolygons());
            return a;
        }

        // a - b is the complement of (the complement of a) united with b.
        public static GARVEDEX_Node Subtract(GARVEDEX_Node a, GARVEDEX_Node b)
        {
            a.Invert();
            Union(a, b).Invert();
            return a;
        }

        public static GARVEDEX_Node Intersect(GARVEDEX_Node a, GARVEDEX_Node b)
        {
            a.Invert();
            b.ClipTo(a);
            b.Invert();
            a.ClipTo(b);
            b.ClipTo(a);
            a.Build(b.AllPolygons());
            a.Invert();
            return a;
        }

        public List<GARVEDEX_Polygon> AllPolygons()
        {
            List<GARVEDEX_Polygon> all = new List<GARVEDEX_Polygon>(polygons);
            if (front != null)
            {
                all.AddRange(front.AllPolygons());
            }
            if (back != null)
            {
                all.AddRange(back.AllPolygons());
            }
            return all;
        }

        // Swaps solid and empty space.
        void Invert()
        {
            polygons = polygons.ConvertAll(polygon => polygon.Flipped());
            plane = plane?.Flipped();
            front?.Invert();
            back?.Invert();
            (front, back) = (back, front);
        }

        // The parts of list that lie outside this tree's solid.
        List<GARVEDEX_Polygon> ClipPolygons(List<GARVEDEX_Polygon> list)
        {
            if (plane == null)
            {
                return new List<GARVEDEX_Polygon>(list);
            }
            List<GARVEDEX_Polygon> f = new List<GARVEDEX_Polygon>(), b = new List<GARVEDEX_Polygon>();
            foreach (GARVEDEX_Polygon polygon in list)
            {
                plane.SplitPolygon(polygon, f, b, f, b);
            }
            if (front != null)
            {
                f = front.ClipPolygons(f);
            }
            b = back != null ? back.ClipPolygons(b) : new List<GARVEDEX_Polygon>();
            f.AddRange(b);
            return f;
        }

        // Removes the parts of this tree's polygons that lie inside other's solid.
        void ClipTo(GARVEDEX_Node other)
        {
            polygons = other.ClipPolygons(polygons);
            front?.ClipTo(other);
            back?.ClipTo(other);
        }

        void Build(List<GARVEDEX_Polygon> list)
        {
            if (list.Count == 0)
            {
                return;
            }
            if (plane == null)
            {
                plane = list[0].plane;
            }
            List<GARVEDEX_Polygon> f = new List<GARVEDEX_Polygon>(), b = new List<GARVEDEX_Polygon>();
            foreach (GARVEDEX_Polygon polygon in list)
            {
                plane.SplitPolygon(polygon, polygons, polygons, f, b);
            }
            if (f.Count > 0)
            {
                (front ??= new GARVEDEX_Node()).Build(f);
            }
            if (b.Count > 0)
            {
                (back ??= new GARVEDEX_Node()).Build(b);
            }
        }
    }
}
