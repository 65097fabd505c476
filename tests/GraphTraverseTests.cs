/*
 * Tests GraphTraverse on small graphs whose vertices are single letters. Fill registers the
 * vertices and edges, and the tests call DFSTraverse, BFSTraverse or the hole methods. Polygons
 * are compared as sorted letter strings.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GraphTraverseTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with an empty graph and an
    /// empty map.
    /// </summary>
    GraphTraverse<string> graph = new GraphTraverse<string>();
    /// <summary>
    /// Maps each letter to the same Vertex object, so the edges, the holes and the asserts all
    /// share one instance per key.
    /// </summary>
    Dictionary<string, GraphTraverse<string>.Vertex> v = new Dictionary<string, GraphTraverse<string>.Vertex>();

    // Fills the graph with the vertices and the edges named by pairs of letters, e.g. "AB".
    void Fill(string vertices, params string[] edges)
    {
        foreach (char key in vertices)
            v[key.ToString()] = new GraphTraverse<string>.Vertex(key.ToString());
        graph.AppendGraphData(vertices.Select(key => v[key.ToString()]).ToList(), edges.Select(edge =>
            new GraphTraverse<string>.Edge { startVertex = v[edge[0].ToString()], endVertex = v[edge[1].ToString()] }).ToList());
    }

    static string[] Names(IEnumerable<List<GraphTraverse<string>.Vertex>> polygons)
    {
        // Sorting the keys inside each polygon makes a cycle's starting point and direction
        // irrelevant, and sorting the names makes the list order irrelevant.
        return polygons.Select(polygon => string.Concat(polygon.Select(vertex => vertex.key).OrderBy(key => key))).OrderBy(name => name).ToArray();
    }

    [Fact]
    public void DFSTraverse_FindsTheCyclesOfASquareWithADiagonal()
    {
        Fill("ABCD", "AB", "BC", "CD", "DA", "AC");

        graph.DFSTraverse();
        // A square with the diagonal AC contains three cycles: the triangles ABC and ACD and the
        // outer square ABCD.
        Assert.Equal(new[] { "ABC", "ABCD", "ACD" }, Names(graph.getPolygon()));
        Assert.Equal(new[] { "ABC", "ACD" }, Names(graph.GetMinPolygon()));
        Assert.Equal(new[] { "ABCD" }, Names(new[] { graph.GetExternalPolygon() }));
        // A newly created Vertex with key C still counts as present.
        Assert.True(graph.hasVertex(new GraphTraverse<string>.Vertex("C")));
        Assert.False(graph.hasVertex(new GraphTraverse<string>.Vertex("E")));

        // Paths of more than three vertices are cut off, so only the triangles remain; the second
        // traversal replaces the earlier result.
        graph.ShouldRecall = path => path.Count > 3;
        graph.DFSTraverse();
        Assert.Equal(new[] { "ABC", "ACD" }, Names(graph.getPolygon()));
    }

    [Fact]
    public void DFSTraverse_AfterClearingReportsOnlyTheNewGraph()
    {
        Fill("ABC", "AB", "BC", "CA");
        graph.DFSTraverse();
        Assert.Single(graph.getPolygon());

        graph.ClearGraphData();
        Fill("DE", "DE");
        graph.DFSTraverse();
        // The single edge DE closes no cycle, and the earlier triangle is gone after
        // ClearGraphData.
        Assert.Empty(graph.getPolygon());
    }

    [Fact]
    public void Holes_KeepPolygonsOfThreeOrMoreVertices()
    {
        // Only vertices are added here, because holes need no edges.
        Fill("ABCDEFG");
        List<GraphTraverse<string>.Vertex> triangle = new[] { "A", "B", "C" }.Select(key => v[key]).ToList();
        List<GraphTraverse<string>.Vertex> square = new[] { "D", "E", "F", "G" }.Select(key => v[key]).ToList();
        // The two-vertex list is dropped, since a hole needs at least three vertices.
        graph.AddHoles(new List<List<GraphTraverse<string>.Vertex>> { triangle, square, new[] { "A", "B" }.Select(key => v[key]).ToList() });
        Assert.Equal(new[] { "ABC", "DEFG" }, Names(graph.GetHoles()));

        // The square is removed even though the list holds new objects in reverse order, so the
        // match goes by keys.
        graph.RemoveHole(new[] { "G", "F", "E", "D" }.Select(key => new GraphTraverse<string>.Vertex(key)).ToList());
        Assert.Equal(new[] { "ABC" }, Names(graph.GetHoles()));

        graph.AddHole(square);
        graph.RemoveAllHoles();
        Assert.Empty(graph.GetHoles());
    }

    [Fact]
    public void BFSTraverse_MarksEveryVertexJoinedToTheFirst()
    {
        Fill("ABCDE", "AB", "BC", "CD");

        // The traversal starts from A, the first vertex added; E has no edges and so stays
        // unvisited.
        graph.BFSTraverse();

        Assert.True(v["A"].isVisited && v["B"].isVisited && v["C"].isVisited && v["D"].isVisited);
        Assert.False(v["E"].isVisited);
    }
}
