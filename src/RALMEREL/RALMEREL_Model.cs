using UnityEngine;
using System.Collections.Generic;

namespace RALMEREL
{
    /// <summary>
    /// A mesh as world-space polygons, the form the BSP booleans work on.
    /// </summary>
    public class RALMEREL_Model
    {
        List<GARVEDEX_Polygon> m_Polygons;

        /// <summary>
        /// One polygon per triangle of the object's mesh, in world space.
        /// </summary>
        public RALMEREL_Model(GameObject gameObject)
        {
            Mesh mesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
            Vector3[] vertices = mesh.vertices;
            int[] triangles = mesh.triangles;
            Transform transform = gameObject.transform;
            m_Polygons = new List<GARVEDEX_Polygon>();
            for (int i = 0; i < triangles.Length; i += 3)
            {
                m_Polygons.Add(new GARVEDEX_Polygon(new List<Vector3>
                {
                    transform.TransformPoint(vertices[triangles[i]]),
                    transform.TransformPoint(vertices[triangles[i + 1]]),
                    transform.TransformPoint(vertices[triangles[i + 2]])
                }));
            }
        }

        public RALMEREL_Model(List<GARVEDEX_Polygon> polygons)
        {
            m_Polygons = polygons;
        }

        public List<GARVEDEX_Polygon> ToPolygons()
        {
            return m_Polygons;
        }
    }
}
