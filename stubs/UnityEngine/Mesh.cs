// Stand-in for the Unity engine: meshes and their renderers (there is no renderer: nothing is drawn).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public class Material : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }

        public Mesh sharedMesh
        {
            get => mesh;
            set => mesh = value;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Mesh sharedMesh;
    }
}
