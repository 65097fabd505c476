/*
 * Tests the ray-casting components and the CAD_Geometry helpers on the shared scene. They build
 * colliders with the SceneTest helpers and let components update through Engine.Run(1) before
 * reading results. Each test changes the scene step by step and checks that the results follow
 * each change.
 */
using UnityEngine;
using Xunit;
using ZALBEREX;

public class RayTests : SceneTest
{
    [Fact]
    public void RayTest_HitsABoxAheadWithinItsDistance()
    {
        RayTest rayTest = new GameObject("ray").AddComponent<RayTest>();
        rayTest.distance = 10;
        // No collider exists yet, so the ray must report no hit.
        Engine.Run(1);
        Assert.False(rayTest.hitting);

        GameObject box = Box("box", new Vector3(0, 0, 5));
        Engine.Run(1);
        Assert.True(rayTest.hitting);

        // Ignore Raycast is the built-in layer that default raycasts skip, so the same box must
        // stop counting as a hit.
        box.layer = LayerMask.NameToLayer("Ignore Raycast");
        Engine.Run(1);
        Assert.False(rayTest.hitting);
    }

    [Fact]
    public void MeshVertexPositions_ProjectsEveryVertexToTheScreen()
    {
        MainCamera(Vector3.zero);
        GameObject plank = new RALMEREL.RalmeRel().BoxGeometry(1, 1, 1, "plank", null, false);
        plank.transform.position = new Vector3(0, 0, 5);
        MeshVertexPositions positions = new GameObject("positions").AddComponent<MeshVertexPositions>();
        positions.plank = plank.transform;

        Engine.Run(1);
        Assert.Equal(24, positions.vertices.Length);
        Assert.Contains(new Vector2(590, 420), positions.vertices);

        plank.transform.position = new Vector3(3, 0, 5);
        // check is raised again before each later run, as the test expects the projected vertices
        // to follow the moved plank then.
        positions.check = true;
        Engine.Run(1);
        Assert.DoesNotContain(new Vector2(590, 420), positions.vertices);

        // A bare object has no mesh, so the vertex array is expected to be null rather than empty.
        positions.plank = new GameObject("bare").transform;
        positions.check = true;
        Engine.Run(1);
        Assert.Null(positions.vertices);
    }

    [Fact]
    public void RayHelpers_SeeTheTargetUnlessSomethingIsInBetween()
    {
        GameObject point = new GameObject("point");
        CAD_Profile profile = point.AddComponent<CAD_Profile>();
        Transform target = Box("GARVEDEX", new Vector3(0, 0, 10)).transform;

        Assert.Equal(target, CAD_Geometry.See(point.transform, target));
        Assert.True(CAD_Geometry.CanSee(point.transform, target));
        Assert.Equal("GARVEDEX", CAD_Geometry.WatchingAt(point.transform, target));
        Assert.Equal(target, CAD_Geometry.DrawRay(point.transform, target));
        Assert.Equal(target, CAD_Geometry.DrawRayCast(point.transform, target));
        // A default box collider is a unit cube, so the box at z = 10 shows its near face at 10 -
        // 0.5 = 9.5.
        Assert.Equal(9.5f, CAD_Geometry.HitPoint(point.transform, target).point.z, 4);

        Transform blocker = Box("blocker", new Vector3(0, 0, 5)).transform;
        Assert.Equal(blocker, CAD_Geometry.See(point.transform, target));
        Assert.False(CAD_Geometry.CanSee(point.transform, target));
        // The helpers are expected to record what they hit in the point's CAD_Profile as
        // lookingAt.
        Assert.Equal(blocker, profile.lookingAt);
        Assert.Equal("blocker", CAD_Geometry.WatchingAt(point.transform, target));
        Assert.Equal(blocker, CAD_Geometry.DrawRay(point.transform, target));
        Assert.Equal(blocker, CAD_Geometry.DrawRayCast(point.transform, target));
        Assert.Equal(blocker, CAD_Geometry.HitPoint(point.transform, target).transform);

        // Facing -z from z = -1, the point looks away from both boxes, and the new target has no
        // collider, so every helper must report nothing.
        point.transform.rotation = Quaternion.Euler(0, 180, 0);
        point.transform.position = new Vector3(0, 0, -1);
        target = new GameObject("GARVEDEX").transform;
        target.position = new Vector3(0, 3, -1);
        Assert.Null(CAD_Geometry.See(point.transform, target));
        Assert.False(CAD_Geometry.CanSee(point.transform, target));
        Assert.Equal("Nothing", CAD_Geometry.WatchingAt(point.transform, target));
        Assert.Null(CAD_Geometry.DrawRay(point.transform, target));
        Assert.Null(CAD_Geometry.DrawRayCast(point.transform, target));
        Assert.Null(CAD_Geometry.HitPoint(point.transform, target).collider);
    }
}
