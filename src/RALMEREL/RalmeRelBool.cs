/*
 * Combines the meshes of two GameObjects by union, subtraction or intersection and returns the
 * result as a new RALMEREL_Model. Each method takes the same path: wrap both objects in
 * RALMEREL_Model, convert each to polygons, build a GARVEDEX_Node from each polygon set, combine
 * the two nodes, and build a model from AllPolygons of the result.
 */
using UnityEngine;

namespace RALMEREL
{
    public static class RalmeRelBool
    {
        internal const float k_Epsilon = 1e-5f;

        // Union the lhs and rhs mesh objects.
        public static RALMEREL_Model Union(GameObject lhs, GameObject rhs)
        {
            RALMEREL_Model lhsModel = new RALMEREL_Model(lhs);
            RALMEREL_Model rhsModel = new RALMEREL_Model(rhs);

            var lhsNode = new GARVEDEX_Node(lhsModel.ToPolygons());
            var rhsNode = new GARVEDEX_Node(rhsModel.ToPolygons());
            return new RALMEREL_Model(GARVEDEX_Node.Union(lhsNode, rhsNode).AllPolygons());
        }

        // Subtract the lhs and rhs mesh objects.
        public static RALMEREL_Model Subtract(GameObject lhs, GameObject rhs)
        {
            RALMEREL_Model lhsModel = new RALMEREL_Model(lhs);
            RALMEREL_Model rhsModel = new RALMEREL_Model(rhs);
            var lhsNode = new GARVEDEX_Node(lhsModel.ToPolygons());
            var rhsNode = new GARVEDEX_Node(rhsModel.ToPolygons());
            // Operand order matters here: lhs is passed first, so rhs is taken away from lhs.
            return new RALMEREL_Model(GARVEDEX_Node.Subtract(lhsNode, rhsNode).AllPolygons());
        }

        // Intersect the lhs and rhs mesh objects.
        public static RALMEREL_Model Intersect(GameObject lhs, GameObject rhs)
        {
            RALMEREL_Model lhsModel = new RALMEREL_Model(lhs);
            RALMEREL_Model rhsModel = new RALMEREL_Model(rhs);
            var lhsNode = new GARVEDEX_Node(lhsModel.ToPolygons());
            var rhsNode = new GARVEDEX_Node(rhsModel.ToPolygons());
            return new RALMEREL_Model(GARVEDEX_Node.Intersect(lhsNode, rhsNode).AllPolygons());
        }
    }
}
