// Stand-in for the Unity engine: box colliders and the ray and segment queries against them.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal override void Added()
        {
            Engine.colliders.Add(this);
        }

        // The distance along the ray (direction of unit length) at which it runs into the collider.
        internal virtual bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            distance = 0;
            return false;
        }
    }

    /// <summary>
    /// Fitted to its object's mesh when added, else a unit box.
    /// </summary>
    public class BoxCollider : Collider
    {
        // How far a point may lie off a face and still count as on it.
        const float Tolerance = 1e-3f;

        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override void Added()
        {
            base.Added();
            Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
            if (mesh == null || mesh.vertices.Length == 0)
                return;
            Vector3 min = mesh.vertices[0], max = mesh.vertices[0];
            foreach (Vector3 v in mesh.vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            center = (min + max) / 2;
            size = max - min;
        }

        // A ray that starts inside the box does not hit it; one that starts on its surface and runs
        // into it hits it at distance 0; one that only grazes a face does not.
        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            Vector3 min = center - size / 2, max = center + size / 2;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] <= min[i] + Tolerance || o[i] >= max[i] - Tolerance)
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            distance = Math.Max(enter, 0);
            return enter >= -Tolerance && exit > distance + Tolerance;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? Physics.IgnoreRaycastLayer : -1;
        }
    }

    public static class Physics
    {
        internal const int IgnoreRaycastLayer = 2;

        /// <summary>
        /// The nearest collider within maxDistance along the ray, skipping the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider collider in Engine.colliders)
            {
                if (collider.gameObject.layer == IgnoreRaycastLayer || !collider.Intersect(ray.origin, ray.direction, out float distance))
                    continue;
                if (distance <= maxDistance && (hitInfo.collider is null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = collider };
            }
            return hitInfo.collider is not null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude);
        }
    }
}
