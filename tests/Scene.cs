/*
 * Gives tests a base that clears the engine's global scene before each test, plus helpers that
 * build a camera and box colliders, compare vectors approximately and measure the volume a polygon
 * list encloses.
 */
using System;
using System.Collections.Generic;
using RALMEREL;
using UnityEngine;
using Xunit;

// The engine's scene is global: tests run one at a time, each on a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        // xUnit makes a new instance for each test, so this runs before every test.
        Engine.Clear();
    }

    protected static Camera MainCamera(Vector3 position)
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = position;
        return camera;
    }

    protected static GameObject Box(string name, Vector3 position)
    {
        GameObject box = new GameObject(name);
        box.AddComponent<BoxCollider>();
        box.transform.position = position;
        return box;
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-4f)
    {
        Assert.True((expected - actual).magnitude < tolerance, $"expected {expected}, got {actual}");
    }

    // The enclosed volume, by the divergence theorem.
    protected static float Volume(List<GARVEDEX_Polygon> polygons)
    {
        float volume = 0;
        foreach (GARVEDEX_Polygon polygon in polygons)
        {
            // Each polygon is fanned from vertex 0, and triangle (v0, vi, vi+1) adds
            // v0·(vi×vi+1)/6, the signed volume of its tetrahedron with the origin. The sign
            // follows the winding, and polygons under three vertices add nothing.
            for (int i = 1; i < polygon.vertices.Count - 1; i++)
                volume += Vector3.Dot(polygon.vertices[0], Vector3.Cross(polygon.vertices[i], polygon.vertices[i + 1])) / 6;
        }
        return volume;
    }
}
