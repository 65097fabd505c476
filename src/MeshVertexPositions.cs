/*
 * Projects every vertex of the plank's mesh into main-camera screen coordinates and stores them in
 * vertices. This runs once at Start, and again on any frame where check is true. Update clears
 * check first, so each request gives one projection. When plank has no usable mesh, vertices
 * becomes null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshVertexPositions : MonoBehaviour
{
    public Transform plank;
    public GameObject cadPrefab;
    public Vector2[] vertices;
    public bool check;
    public List<Transform> polyPoints = new List<Transform>();
    void Start()
    {
        Load();
    }

    void Update()
    {
        if (check) {
            check = false;
            Load();
        }
    }

    void Load() {
        vertices = Calculate2DPositions();
    }

    public Vector2[] Calculate2DPositions()
    {
        Camera cam = Camera.main;

        Mesh mesh = null;

        MeshFilter meshFilter = plank.GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            mesh = meshFilter.sharedMesh;
        }

        // When both components exist, the SkinnedMeshRenderer's mesh replaces the MeshFilter's.
        SkinnedMeshRenderer skinRen = plank.GetComponent<SkinnedMeshRenderer>();
        if (skinRen != null)
        {
            mesh = skinRen.sharedMesh;
        }

        if (mesh == null)
        {
            return null;
        }

        Vector3[] vertices = mesh.vertices;
        var postions = new Vector2[vertices.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            // Local vertex to world through plank, then to pixels; the assignment to Vector2 drops
            // screen depth.
            postions[i] = cam.WorldToScreenPoint(plank.TransformPoint(vertices[i]));
        }

        return postions;
    }
}
