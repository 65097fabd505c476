/*
 * Checks union, subtraction and intersection of two unit boxes by the volume of the resulting
 * polygons, once with the boxes overlapping by half and once with them apart.
 */
using RALMEREL;
using UnityEngine;
using Xunit;

public class CsgTests : SceneTest
{
    static GameObject UnitBox(float x)
    {
        GameObject box = new RalmeRel().BoxGeometry(1, 1, 1, "box", null, false);
        box.transform.position = new Vector3(x, 0, 0);
        return box;
    }

    [Fact]
    public void Booleans_OfBoxesOverlappingByHalf()
    {
        GameObject a = UnitBox(0), b = UnitBox(0.5f);

        // The boxes overlap by 0.5, so the union is 1 + 1 − 0.5 = 1.5, the difference is 1 − 0.5 =
        // 0.5 and the intersection is 0.5.
        Assert.Equal(1.5f, Volume(RalmeRelBool.Union(a, b).ToPolygons()), 4);
        Assert.Equal(0.5f, Volume(RalmeRelBool.Subtract(a, b).ToPolygons()), 4);
        Assert.Equal(0.5f, Volume(RalmeRelBool.Intersect(a, b).ToPolygons()), 4);
    }

    [Fact]
    public void Booleans_OfBoxesApart()
    {
        GameObject a = UnitBox(0), b = UnitBox(3);

        Assert.Empty(RalmeRelBool.Intersect(a, b).ToPolygons());
        Assert.Equal(2f, Volume(RalmeRelBool.Union(a, b).ToPolygons()), 4);
        Assert.Equal(1f, Volume(RalmeRelBool.Subtract(a, b).ToPolygons()), 4);
    }
}
