/*
 * Tests loading designs into the scene, either through the Loader component running for some
 * frames or through RalmeRelModel.Load, LoadCADCabinet and LoadJSON called directly. It checks
 * where wardrobes and parts end up, the handle placement, angled planks, and the logging. Console
 * output is captured whenever a test checks what was logged.
 */
using System;
using System.IO;
using System.Linq;
using RALMEREL;
using UnityEngine;
using Xunit;

public class LoaderTests : SceneTest
{
    /// <summary>
    /// Two wardrobes, each with a single side panel, anchored at 0,0,0 and at 1,2,3.
    /// </summary>
    const string TwoWardrobes = @"{""models"":[
        {""anchor"":""0,0,0"",""axis"":""y"",""width"":0.5,""height"":1,""depth"":0.3,""children"":[{""partName"":""Side"",""anchor"":""0,0,0"",""axis"":""x"",""width"":0.02,""height"":1,""depth"":0.3}]},
        {""anchor"":""1,2,3"",""axis"":""y"",""width"":0.4,""height"":1,""depth"":0.2,""children"":[{""partName"":""Side"",""anchor"":""0,0,0"",""axis"":""x"",""width"":0.02,""height"":1,""depth"":0.2}]}]}";

    static Transform Find(RalmeRelClass ggc, string name)
    {
        // Single throws unless exactly one mesh has the given name.
        return ggc.Meshes.Single(mesh => mesh.name == name).transform;
    }

    [Fact]
    public void Loader_LoadsTheDesignFileIntoTheScene()
    {
        RalmeRelClass ggc = MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        Loader loader = new GameObject("Loader").AddComponent<Loader>();
        loader.url = Path.Combine(AppContext.BaseDirectory, "data", "wardrobe.json");
        // A pixelSize of 0 is expected to leave 0.0125 stored under "pixels".
        loader.pixelSize = 0;

        Engine.Run(2);

        Assert.Equal(0.0125f, PlayerPrefs.GetFloat("pixels"));
        Assert.NotNull(ggc.Json_Data);
        Assert.Null(ggc.Json_Data.room);
        Assert.Equal(new[] { "Curve", "LeftSide", "RightSide", "Shelf", "SingleDoor" }, ggc.Meshes.Select(mesh => mesh.name).OrderBy(name => name));
        Transform wardrobe = Find(ggc, "Shelf").parent;
        Assert.Null(wardrobe.parent);
        Near(new Vector3(0.6f, 0, -0.6f), wardrobe.position);
        Near(new Vector3(-0.036f, 1, 0), Find(ggc, "Shelf").localPosition);

        // "y.z": turned 90 degrees about z and raised by its height.
        Transform curve = Find(ggc, "Curve");
        Near(new Vector3(-0.2f, 1, -0.1f), curve.localPosition);
        // The local x axis now points along y, which is the 90 degree turn about z.
        Near(new Vector3(0, 1, 0), curve.localRotation * new Vector3(1, 0, 0));
        // A half ring of radius 0.2 and thickness 0.036, 0.6 high, cut into straight pieces.
        float volume = Volume(new RALMEREL_Model(curve.gameObject).ToPolygons());
        // A half ring's area is π × mean radius × thickness, with mean radius 0.2 + 0.018 = 0.218;
        // times 0.6 of height this gives the upper bound. The straight pieces fall a little short
        // of it, so up to 2% less is accepted.
        Assert.InRange(volume, 0.98f * MathF.PI * 0.218f * 0.036f * 0.6f, MathF.PI * 0.218f * 0.036f * 0.6f);

        // A failed download is reported and nothing is loaded.
        Engine.Clear();
        ggc = MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        // WWW catches the IOException of a missing file and leaves its error set.
        new GameObject("Loader").AddComponent<Loader>().url = "missing.json";
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Debug.Log writes to the console, so redirecting the console captures the error; the
        // finally block restores the console for other tests.
        Console.SetOut(output);
        try
        {
            Engine.Run(2);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Null(ggc.Json_Data);
        Assert.StartsWith("<color=red>", output.ToString());
    }

    [Fact]
    public void Load_UnparentsAndMovesEveryWardrobe()
    {
        RalmeRelClass ggc = MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();

        new RalmeRelModel().Load(TwoWardrobes);

        Transform[] wardrobes = ggc.Meshes.Select(mesh => mesh.transform.parent).ToArray();
        Assert.Equal(2, wardrobes.Length);
        Assert.All(wardrobes, wardrobe => Assert.Null(wardrobe.parent));
        // The positions fit x = width and z = −2 × depth of each wardrobe (0.5 and −0.6, then 0.4
        // and −0.4), whatever the anchor.
        Near(new Vector3(0.5f, 0, -0.6f), wardrobes[0].position);
        Near(new Vector3(0.4f, 0, -0.4f), wardrobes[1].position);
        // Unparenting leaves GG_Model with no children.
        Assert.Equal(0, ggc.GG_Model.transform.childCount);
    }

    [Fact]
    public void Load_AddsRalmeRelClassWhenTheCameraLacksIt()
    {
        Camera camera = MainCamera(Vector3.zero);

        new RalmeRelModel().Load(TwoWardrobes);

        RalmeRelClass ggc = camera.GetComponent<RalmeRelClass>();
        // Relies on the object's conversion to bool, which is true when the component exists.
        Assert.True(ggc);
        Assert.Equal(2, ggc.Json_Data.models.Length);
        Assert.Equal(2, ggc.Meshes.Count);
    }

    [Fact]
    public void LoadCADCabinetAndLoadJSON_PlaceWardrobesByTheirAnchors()
    {
        MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        RalmeRelModel model = new RalmeRelModel();

        Transform cabinet = model.LoadCADCabinet(TwoWardrobes);
        Assert.Equal("柜柜", cabinet.name);
        // Anchor (1, 2, 3) ends up at (−2, 4, −6), which fits scaling by (−2, 2, −2).
        Near(new Vector3(-2, 4, -6), cabinet.GetChild(1).position);

        // Replacing the "y" axes with "none" leaves the axis null.
        GG_JSON json = model.LoadJSON(TwoWardrobes.Replace("\"y\"", "\"none\""));
        Assert.Null(json.models[0].axis);
        GameObject root = model.Load(json);
        Assert.Equal(2, root.transform.childCount);
        // Through Load(json) the second wardrobe sits exactly at its anchor (1, 2, 3).
        Near(new Vector3(1, 2, 3), root.transform.GetChild(1).position);
    }

    [Fact]
    public void SetEdgeAngle_TurnsAndLowersARightEdgedPlank()
    {
        RalmeRelClass ggc = MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        // NAME and ANGLE are placeholders, replaced below to make one plank turned by 30 degrees
        // and one flat plank.
        string plank = @"{""partName"":""NAME"",""anchor"":""0,0.5,0"",""axis"":""y"",""width"":0.4,""height"":0.02,""depth"":0.3,""rotateEdge"":""right"",""rotateAngle"":ANGLE}";
        new RalmeRelModel().Load(@"{""models"":[{""anchor"":""0,0,0"",""axis"":""y"",""width"":1,""height"":1,""depth"":1,""children"":[
            {""partName"":""Frame"",""anchor"":""0,0,0"",""axis"":""-x"",""width"":1,""height"":1,""depth"":1,""children"":["
            + plank.Replace("NAME", "Turned").Replace("ANGLE", "30") + "," + plank.Replace("NAME", "Flat").Replace("ANGLE", "0") + "]}]}]}");

        Transform turned = Find(ggc, "Turned"), flat = Find(ggc, "Flat");
        // A 30 degree turn maps up onto (0, cos 30°, sin 30°).
        Near(new Vector3(0, MathF.Cos(MathF.PI / 6), MathF.Sin(MathF.PI / 6)), turned.localRotation * new Vector3(0, 1, 0));
        // The anchor's 0.5 shows up as 1, and the 0.04 drop is likewise twice the plank's 0.02
        // height.
        Near(new Vector3(0, 1 - 0.04f, 0), turned.localPosition);
        Near(new Vector3(0, 1, 0), flat.localRotation * new Vector3(0, 1, 0));
        Near(new Vector3(0, 1, 0), flat.localPosition);
    }

    [Fact]
    public void SetHandle_PlacesTheHandleByTheDoorsOpenWay()
    {
        RalmeRelClass ggc = MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        new RalmeRelModel().Load(@"{""models"":[{""anchor"":""0,0,0"",""axis"":""x"",""width"":1,""height"":1,""depth"":1,""children"":[
            {""partName"":""SingleDoor"",""anchor"":""0,0,0"",""axis"":""x"",""width"":0.02,""height"":0.8,""depth"":0.4,""openway"":""Right"",""children"":[]}]}]}");
        Transform door = Find(ggc, "SingleDoor");
        Children json = ggc.Json_Data.models[0].children[0];
        Transform handle = new GameObject("Handle").transform;

        new PartAdjustment().SetHandle(handle, door, json);
        Assert.Equal(door, handle.parent);
        // For an opening way of Right the handle sits at z 0.68, which is 0.12 short of 0.8, twice
        // the door's 0.4 depth. The handle's local z axis points along −x, and it is scaled to a
        // quarter.
        Near(new Vector3(-0.08f, 0.8f, 0.68f), handle.localPosition);
        Near(new Vector3(-1, 0, 0), handle.localRotation * new Vector3(0, 0, 1));
        Near(new Vector3(0.25f, 0.25f, 0.25f), handle.localScale);

        json.openway = "left";
        new PartAdjustment().SetHandle(handle, door, json);
        // The lower-case "left" moves the handle to the other end, at z 0.12.
        Near(new Vector3(-0.08f, 0.8f, 0.12f), handle.localPosition);
    }

    [Fact]
    public void Logs_GoToDebugLogWhenTheLogFlagIsSet()
    {
        MainCamera(Vector3.zero).gameObject.AddComponent<RalmeRelClass>();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            柜柜.Log("plain");
            柜柜.Error("bad");
            new RalmeRelModel().Load(TwoWardrobes, false);
            // Loading with the flag false adds nothing to the output, so only the two tagged lines
            // appear.
            Assert.Equal("<color=blue>plain</color>\n<color=red>bad</color>\n", output.ToString().Replace("\r", ""));
            new RalmeRelModel().Load(TwoWardrobes, true);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Loading with the flag true stores 1 under garvedex_logs and logs Cabinet Loaded in blue.
        Assert.Equal(1, PlayerPrefs.GetInt("garvedex_logs"));
        Assert.Contains("<color=blue>Cabinet Loaded</color>", output.ToString());
    }
}
