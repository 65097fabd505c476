/*
 * Tests the CAD export chain, which runs from a design file to a TD.json drawing, and the
 * CAD_Geometry helpers it relies on. Export writes a two-plank design into a fresh temporary
 * folder and makes that folder the working folder, so Loader and the drawing both use relative
 * paths. It then runs two frames to load the design, aims the camera at the wardrobe, sets draw
 * and runs a hundred more frames. The other tests build markers or corner objects around a
 * camera's CAD_Class, call the static helpers directly and compare the results with hand-worked
 * values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RALMEREL;
using UnityEngine;
using Xunit;
using ZALBEREX;

public class CadExportTests : SceneTest
{
    // A small plank in front of a larger one.
    const string TwoPlanks = @"{""models"":[{""anchor"":""0,0,0"",""axis"":""y"",""width"":0.3,""height"":0.3,""depth"":0.2,""children"":[
        {""partName"":""Back"",""anchor"":""0,0,0.2"",""axis"":""z"",""width"":0.3,""height"":0.3,""depth"":0.018},
        {""partName"":""Front"",""anchor"":""0.1,0.1,0"",""axis"":""z"",""width"":0.1,""height"":0.1,""depth"":0.018}]}]}";

    // The scene of the example: a main camera with RalmeRelClass, GLDebug and CAD_Class, whose
    // first child is the visibility target.
    static CAD_Class CadCamera()
    {
        GameObject camera = MainCamera(Vector3.zero).gameObject;
        // Setting the parent keeps the world position, so this unit box (it has no MeshFilter)
        // stays centred on the camera and moves with it. Any ray that starts at the camera
        // therefore starts inside the box, and BoxCollider.Intersect does not count that as a hit.
        new GameObject("GARVEDEX").AddComponent<BoxCollider>().transform.parent = camera.transform;
        camera.AddComponent<RalmeRelClass>();
        camera.AddComponent<GLDebug>();
        return camera.AddComponent<CAD_Class>();
    }

    // Runs the example's chain on the design and returns the TD.json it writes.
    static JObject Export(bool check)
    {
        Engine.Clear();
        // The original working folder is saved so the finally block can restore it; otherwise
        // later tests would run inside the temporary folder.
        string folder = Directory.CreateTempSubdirectory().FullName, workingFolder = Directory.GetCurrentDirectory();
        // The name must match the relative loader.url set below, which resolves against the
        // temporary folder once it becomes the working folder.
        File.WriteAllText(Path.Combine(folder, "design.json"), TwoPlanks);
        Directory.SetCurrentDirectory(folder);
        try
        {
            CAD_Class cc = CadCamera();
            // Only check differs between the two runs the test compares, because removeExtra is
            // true in both.
            cc.check = check;
            cc.removeExtra = true;
            Loader loader = new GameObject("Loader").AddComponent<Loader>();
            loader.url = "design.json";
            // Two frames are enough for Loader to read the design and build the meshes that the
            // next line reads.
            Engine.Run(2);
            Transform wardrobe = cc.GetComponent<RalmeRelClass>().Meshes[0].transform.parent;
            // CameraAngle turns forward to (0, 0, -1), as the projection test shows. In that test,
            // Centroid without a second argument lies 10 further along z than AbsoluteCentroid.
            cc.transform.rotation = loader.RalmeRelModel.CameraAngle();
            cc.transform.position = loader.RalmeRelModel.Centroid(wardrobe, 2);
            // Draw is switched on only after the camera is posed, so the hundred frames draw from
            // its final pose.
            cc.draw = true;
            Engine.Run(100);
            // The return expression is evaluated before the finally block runs, so TD.json is read
            // from the temporary folder before the working folder is restored.
            return JObject.Parse(File.ReadAllText("TD.json"));
        }
        finally
        {
            Directory.SetCurrentDirectory(workingFolder);
        }
    }

    [Fact]
    public void Draw_ExportsTheVisibleEdgesAsTD()
    {
        // On a system whose decimal separator is a comma, anchors and TD.json still use points.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so this checks that parsing and writing do not
        // follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        JObject all, visible;
        try
        {
            all = Export(false);
            visible = Export(true);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        foreach (JObject drawing in new[] { all, visible })
        {
            JArray points = (JArray)drawing["Points"];
            // TotalPoints must equal the number of entries in Points, and each entry is one line
            // with a start and an end.
            Assert.Equal((int)drawing["TotalPoints"], points.Count);
            foreach (JToken end in points.SelectMany(line => new[] { line["start"], line["end"] }))
            {
                // Each end has two coordinates, so the drawing is flat.
                Assert.Equal(2, end.Count());
                Assert.InRange((float)end[0], -590f, 590f);
                Assert.InRange((float)end[1], -420f, 420f);
            }
        }
        // Without the check every edge is drawn: each plank is a box with 12 edges, so 2 × 12 = 24
        // lines.
        Assert.Equal(24, all["Points"].Count());
        // The visibility check drops some edges but never all of them.
        Assert.InRange(visible["Points"].Count(), 1, 23);
    }

    [Fact]
    public void SplitList_MakesALineOfEachRunOfSurvivingMarkers()
    {
        CAD_Class cc = CadCamera();
        GameObject[] m = Enumerable.Range(0, 5).Select(i => new GameObject("extra")).ToArray();
        for (int i = 0; i < m.Length; i++)
            m[i].transform.localPosition = new Vector3(i, 0, 0);

        // The null at index 2 breaks the list into two runs, [m0, m1] and [m3, m4], and each run
        // yields one line in the result and one entry in cc._3DLines.
        List<List<GameObject>> lines = CAD_Geometry.SplitList(new List<GameObject> { m[0], m[1], null, m[3], m[4] }, cc);
        Assert.Equal(new[] { m[0], m[1] }, lines[0]);
        Assert.Equal(new[] { m[3], m[4] }, lines[1]);
        Assert.Equal(2, lines.Count);
        Assert.Equal(2, cc._3DLines.Count);
        // The second line starts at m[3], which sits at (3, 0, 0).
        Near(new Vector3(3, 0, 0), cc._3DLines[1].start.position);

        // A run of a single marker makes no line, so nothing comes back.
        Assert.Empty(CAD_Geometry.SplitList(new List<GameObject> { null, m[1], null }, cc));
        UnityEngine.Object.Destroy(m[0]);
        // One frame lets the destroy take effect, after which the destroyed m[0] breaks a run just
        // as null does.
        Engine.Run(1);
        // The run m[1]..m[4] collapses into a single line that keeps only its first and last
        // markers.
        Assert.Equal(new[] { m[1], m[4] }, CAD_Geometry.SplitList(new List<GameObject> { m[0], m[1], m[2], m[3], m[4] }, cc).Single());
    }

    [Fact]
    public void EdgeRules_PairOnlyCornersOnOneAxisOnce()
    {
        // getAxis ignores the sign of the component, so (0, -2, 0) still gives "y", while a vector
        // along z gives "".
        Assert.Equal("x", CAD_Geometry.getAxis(new Vector3(1, 0, 0)));
        Assert.Equal("y", CAD_Geometry.getAxis(new Vector3(0, -2, 0)));
        Assert.Equal("", CAD_Geometry.getAxis(new Vector3(0, 0, -2)));
        // getZeros counts the components that are zero: three for the zero vector and one for (1,
        // 0, 2).
        Assert.Equal(3, CAD_Geometry.getZeros(Vector3.zero));
        Assert.Equal(1, CAD_Geometry.getZeros(new Vector3(1, 0, 2)));

        CadCamera();
        Transform[] corners = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 1, 0) }.Select(position =>
        {
            GameObject corner = new GameObject("vertex");
            corner.transform.localPosition = position;
            corner.AddComponent<CAD_Profile>().setProfile(position, false);
            return corner.transform;
        }).ToArray();
        // Corners 0 and 1 differ only along x, so they are paired; corners 0 and 2 differ along
        // both x and y, so they are not.
        Assert.True(CAD_Geometry.IsLooking(corners[0], corners[1], CAD_Geometry.getDifference(corners[0], corners[1])));
        Assert.False(CAD_Geometry.IsLooking(corners[0], corners[2], CAD_Geometry.getDifference(corners[0], corners[2])));
        corners[1].GetComponent<CAD_Profile>().myPointsDatas.Add(new MyPointsData(corners[0], new Vector3(1, 0, 0)));
        // Once corner 0 is recorded in corner 1's myPointsDatas, the pair is refused, so each edge
        // is taken only once.
        Assert.False(CAD_Geometry.IsLooking(corners[0], corners[1], CAD_Geometry.getDifference(corners[0], corners[1])));

        // Both pairs come back ordered by the lower coordinate along the given axis; with an empty
        // axis the result matches the x case.
        Assert.Equal(new[] { corners[0], corners[1] }, CAD_Geometry.AlignPoints(corners[1], corners[0], "x"));
        Assert.Equal(new[] { corners[1], corners[2] }, CAD_Geometry.AlignPoints(corners[2], corners[1], "y"));
        Assert.Equal(new[] { corners[0], corners[1] }, CAD_Geometry.AlignPoints(corners[1], corners[0], ""));
    }

    [Fact]
    public void Projection_CentresTheViewAndFramesTheCabinet()
    {
        Camera camera = MainCamera(new Vector3(0, 0, 10));
        // The point lies on the line x = y = 0 that also runs through the camera at (0, 0, 10),
        // and it maps to the centre of the view, 0 to three decimals.
        Vector2 centre = CAD_Geometry.V3ToV25(new Vector3(0, 0, 15));
        Assert.Equal(0, centre.x, 3);
        Assert.Equal(0, centre.y, 3);

        RalmeRelModel model = new RalmeRelModel();
        Near(new Vector3(0, 0, -1), model.CameraAngle() * Vector3.forward);
        GameObject root = new GameObject("root"), a = new GameObject("a"), b = new GameObject("b");
        a.transform.parent = root.transform;
        b.transform.parent = a.transform;
        a.transform.position = new Vector3(2, 0, 4);
        b.transform.position = new Vector3(2, 2, 4);
        // b has no children and gives zero. The numbers fit halving at each level: a gives (b + 0)
        // / 2 = (1, 1, 2), and root gives (a + that) / 2 = (1.5, 0.5, 3).
        Near(Vector3.zero, model.AbsoluteCentroid(b.transform));
        Near(new Vector3(1.5f, 0.5f, 3), model.AbsoluteCentroid(root.transform));
        // This differs from AbsoluteCentroid only by 10 along z.
        Near(new Vector3(1.5f, 0.5f, 13), model.Centroid(root.transform));
        // Each level is halved against the camera's x and z: b gives (-0.5, 0, 4), then
        // (a + that) / 2 = (0.75, 0, 4) gives the result.
        Near(new Vector3(-0.375f, 0, 3), CAD_Geometry.Centroid(root.transform));
    }
}
