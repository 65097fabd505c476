using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

namespace RALMEREL
{
    /*
    *** Builds the GameObjects of a cabinet's parts.
    *** Scene units are the JSON's doubled; anchors are mirrored on x and z.
    */
    public class RalmeRel
    {
        // The four corners of each face of a box, as indices of its 8 corners (bit 0: x, bit 1: y,
        // bit 2: z), wound so that each face's normal points outward.
        static readonly int[] BoxFaces = { 0, 2, 3, 1, 4, 5, 7, 6, 0, 4, 6, 2, 1, 3, 7, 5, 0, 1, 5, 4, 2, 6, 7, 3 };

        // Straight pieces an arc of a bent plank is cut into, per radian.
        const float ArcPiecesPerRadian = 6;

        /// <summary>
        /// The "x,y,z" anchor as it stands.
        /// </summary>
        public Vector3 LocalPostion(string anchor)
        {
            string[] anchor_str = anchor.Split(',');
            return new Vector3(float.Parse(anchor_str[0], CultureInfo.InvariantCulture), float.Parse(anchor_str[1], CultureInfo.InvariantCulture), float.Parse(anchor_str[2], CultureInfo.InvariantCulture));
        }

        public GameObject AddEmptyGameObject(string name)
        {
            return new GameObject(name);
        }

        /// <summary>
        /// Hangs part under parent at the child's anchor, mirrored on x and z and doubled, and
        /// keeps a copy of the child's data on it.
        /// </summary>
        public void SetParent(Children child, GameObject part, GameObject parent)
        {
            Vector3 anchor = LocalPostion(child.anchor);
            part.transform.parent = parent.transform;
            part.transform.localPosition = new Vector3(-anchor.x * 2, anchor.y * 2, -anchor.z * 2);
            part.transform.localRotation = Quaternion.identity;
            part.AddComponent<Children_Data>().setData(child);
        }

        /// <summary>
        /// A plank or a door: a box of the doubled size, from its pivot toward -x, +y and -z.
        /// </summary>
        public GameObject BoxGeometry(Children child, GameObject parent)
        {
            GameObject part = BoxGeometry(child.width * 2, child.height * 2, child.depth * 2, child.partName, null, true);
            SetParent(child, part, parent);
            return part;
        }

        /// <summary>
        /// A box of width, height and depth from its pivot toward -x, +y and -z: 24 vertices, four
        /// to a face; collider tells whether it gets a BoxCollider.
        /// </summary>
        public GameObject BoxGeometry(float width, float height, float depth, string name, Material material, bool collider)
        {
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                corners[i] = new Vector3((i & 1) == 0 ? -width : 0, (i & 2) == 0 ? 0 : height, (i & 4) == 0 ? -depth : 0);
            }
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            for (int face = 0; face < BoxFaces.Length; face += 4)
            {
                AddQuad(vertices, triangles, corners[BoxFaces[face]], corners[BoxFaces[face + 1]], corners[BoxFaces[face + 2]], corners[BoxFaces[face + 3]]);
            }
            return MeshObject(name, vertices.ToArray(), triangles.ToArray(), material, collider);
        }

        /// <summary>
        /// A bent plank: the path through lastCurve.vertex in the part's x-z plane (an arc where a
        /// point's bulge b, the tangent of a quarter of its angle, is not 0), thickened sideways by
        /// the plank's thickness and extruded from y = 0 to the doubled height.
        /// </summary>
        public GameObject CurveGeometry(Children child, GameObject parent)
        {
            List<Vector3> path = CurvePath(child.lastCurve.vertex);
            float thick = GetMin(child, 2), height = child.height * 2;

            // The path's points (the inner side) and their partners on the outer side, thick
            // away along the mitred normal.
            int count = path.Count;
            List<Vector3> inner = path;
            Vector3[] outer = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                Vector3 before = SideNormal(path[i > 0 ? i - 1 : i], path[i > 0 ? i : i + 1]);
                Vector3 after = SideNormal(path[i < count - 1 ? i : i - 1], path[i < count - 1 ? i + 1 : i]);
                Vector3 mitre = (before + after).normalized;
                outer[i] = path[i] + mitre * (thick / Vector3.Dot(mitre, after));
            }

            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            Vector3 up = new Vector3(0, height, 0);
            for (int i = 0; i < count - 1; i++)
            {
                AddQuad(vertices, triangles, inner[i] + up, inner[i + 1] + up, outer[i + 1] + up, outer[i] + up);
                AddQuad(vertices, triangles, inner[i], outer[i], outer[i + 1], inner[i + 1]);
                AddQuad(vertices, triangles, inner[i], inner[i + 1], inner[i + 1] + up, inner[i] + up);
                AddQuad(vertices, triangles, outer[i], outer[i] + up, outer[i + 1] + up, outer[i + 1]);
            }
            AddQuad(vertices, triangles, inner[0], inner[0] + up, outer[0] + up, outer[0]);
            AddQuad(vertices, triangles, inner[count - 1], outer[count - 1], outer[count - 1] + up, inner[count - 1] + up);

            GameObject part = MeshObject(child.partName, vertices.ToArray(), triangles.ToArray(), null, true);
            SetParent(child, part, parent);
            return part;
        }

        /// <summary>
        /// The axis of the parent: its Children_Data, or the GG_Model_Data of a wardrobe.
        /// </summary>
        public string ParentAxis(GameObject parent)
        {
            Children_Data data = parent.GetComponent<Children_Data>();
            return data ? data.axis : parent.GetComponent<GG_Model_Data>().axis;
        }

        /// <summary>
        /// The plank's thickness, the smallest of its sizes, times scale.
        /// </summary>
        public float GetMin(Children child, int scale)
        {
            return Mathf.Min(child.width, child.height, child.depth) * scale;
        }

        GameObject MeshObject(string name, Vector3[] vertices, int[] triangles, Material material, bool collider)
        {
            GameObject part = new GameObject(name);
            Mesh mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            part.AddComponent<MeshFilter>().mesh = mesh;
            part.AddComponent<MeshRenderer>().material = material;
            if (collider)
            {
                part.AddComponent<BoxCollider>();
            }
            return part;
        }

        // The curve's points, doubled and mirrored as anchors are, with each arc cut into short
        // straight pieces.
        List<Vector3> CurvePath(List<CurveData> curve)
        {
            List<Vector3> path = new List<Vector3>();
            for (int i = 0; i < curve.Count; i++)
            {
                CurveData a = curve[i];
                AddPathPoint(path, a.x, a.y);
                if (a.b == 0 || i == curve.Count - 1)
                {
                    continue;
                }
                CurveData b = curve[i + 1];
                float angle = 4 * Mathf.Atan(a.b);
                float chordX = b.x - a.x, chordY = b.y - a.y;
                // The centre lies off the chord's middle, to its left for a positive bulge.
                float offset = 0.5f / Mathf.Tan(angle / 2);
                float centreX = a.x + chordX / 2 - chordY * offset, centreY = a.y + chordY / 2 + chordX * offset;
                int pieces = Mathf.CeilToInt(Mathf.Abs(angle) * ArcPiecesPerRadian);
                for (int p = 1; p < pieces; p++)
                {
                    float turn = angle * p / pieces, cos = Mathf.Cos(turn), sin = Mathf.Sin(turn);
                    float rx = a.x - centreX, ry = a.y - centreY;
                    AddPathPoint(path, centreX + rx * cos - ry * sin, centreY + rx * sin + ry * cos);
                }
            }
            return path;
        }

        void AddPathPoint(List<Vector3> path, float x, float y)
        {
            Vector3 point = new Vector3(-x * 2, 0, -y * 2);
            if (path.Count == 0 || path[path.Count - 1] != point)
            {
                path.Add(point);
            }
        }

        // The unit normal to the side of the piece from a to b, in the x-z plane.
        Vector3 SideNormal(Vector3 a, Vector3 b)
        {
            Vector3 direction = b - a;
            return new Vector3(direction.z, 0, -direction.x).normalized;
        }

        void AddQuad(List<Vector3> vertices, List<int> triangles, Vector3 a, Vector3 b, Vector3 c, Vector3 d)
        {
            int first = vertices.Count;
            vertices.AddRange(new[] { a, b, c, d });
            triangles.AddRange(new[] { first, first + 1, first + 2, first, first + 2, first + 3 });
        }
    }
}
