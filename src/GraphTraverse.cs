using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// A generic Graph data structure.
/// It implements Depth-first-search & Breadth-first-Search
/// </summary>

public class GraphTraverse<T>
{
    #region items & relationship
    //item set
    List<Vertex> items = new List<Vertex>();
    /// <summary>
    /// Edges are kept as given; the duplicate check in AppendGraphData is per direction.
    /// </summary>
    List<Edge> edgeList = new List<Edge>();
    List<List<Vertex>> myPolygonSet = new List<List<Vertex>>();         			//Store all of the polygon s on the graph
    List<List<Vertex>> Holes = new List<List<Vertex>>();

    #region  Holes management
    public void AddHole(List<Vertex> aHole)
    {
        // Holes with fewer than three vertices are dropped silently.
        if (aHole.Count >= 3)
        {
            this.Holes.Add(aHole);
        }
    }

    /// <summary>
    /// The parameter shadows the field. AddHole writes to this.Holes, so the list passed in is
    /// never changed.
    /// </summary>
    public void AddHoles(List<List<Vertex>> Holes)
    {
        foreach (List<Vertex> aHole in Holes)
        {
            AddHole(aHole);
        }
    }

    public void RemoveAllHoles()
    {
        Holes.Clear();
    }

    public void RemoveHole(List<Vertex> aHole)
    {
        bool bFoungHole = true;//找到  
        foreach (List<Vertex> sHole in this.Holes)
        {
            // Reset for each candidate hole.
            bFoungHole = true;
  
            // Holes match on vertex count plus key membership, ignoring order, so [A,B,C,D]
            // matches [D,C,B,A].
            if (sHole.Count == aHole.Count)                                     //alert: if two polygon has the same point number, It will be a trouble
            {
                foreach (Vertex v in aHole)
                {
                    // if one point can not find in the other polygon, then they are different;
                    List<Vertex> subHoleLst = sHole.FindAll(vertex => vertex.key == v.key);

                    if (subHoleLst.Count == 0)                                          //list contains no this Vertex
                    {
                        bFoungHole = false;
                        break;
                    }
                }

                if (bFoungHole)
                {
                    Holes.Remove(sHole);
                    // Leaving right after Remove stops the foreach from continuing over a modified
                    // list, and removes only the first match.
                    break;
                }
            }

        }
    }

    /// <summary>
    /// Returns the live list, so changes the caller makes alter this graph's holes.
    /// </summary>
    public List<List<Vertex>> GetHoles()
    {
        return this.Holes;
    }

    #endregion

    #endregion

    #region My Optimized method. Data copy
    //my method 
    public List<Vertex> GetVertexes()
    {
        return items;
    }

    public bool hasVertex(Vertex v)
    {

        var smp = items.Find(vertex => vertex.key == v.key);

        if (smp == null)
        {
            return false;
        }
        else { return true; }
    }

    public void AppendGraphData(List<Vertex> theVertexList, List<Edge> theEdgeList)
    {
        foreach (var v in theVertexList)
        {
            // Vertices are deduplicated by key. The first one added wins and later same-key
            // objects are discarded.
            var smp = items.Find(vertex => vertex.key == v.key);
            if (smp == null)
            {
                items.Add(v);
            }
        }

        foreach (var ed in theEdgeList)
        {
            // Edges are deduplicated by the ordered key pair, so A->B and B->A are both kept.
            var smp = edgeList.Find(edge =>
            {
                if ((edge.startVertex.key == ed.startVertex.key && edge.endVertex.key == ed.endVertex.key))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            });

            if (smp == null)
            {
                edgeList.Add(ed);
            }
        }

    }

    public void ClearGraphData()
    {
        items.Clear();
        edgeList.Clear();
    }
    #endregion 

    #region create adjacent matrix

    //Convert the graph to a matrix of adjacent points  
    int[,] AdjacentMatrix;

    // 创建邻接矩阵
    private void createAdjacentMatrix(bool unDirected = true)
    {
        // Matrix indices follow positions in items. The matrix is rebuilt on every DFSTraverse.
        var len = items.Count;
        this.AdjacentMatrix = new int[len, len];

        //initialize
        for (int i = 0; i < len; i++)
        {
            for (int j = 0; j < len; j++)
            {
                this.AdjacentMatrix[i, j] = 0;
            }
        }

        //Calculate the side from edgelist  
        for (int i = 0; i < this.edgeList.Count; i++)
        {
            Vertex startVertex = items.Find(p => p.key == this.edgeList[i].startVertex.key);
            Vertex endVertex = items.Find(p => p.key == this.edgeList[i].endVertex.key);
            // Every edge endpoint must match a vertex key in items. Otherwise IndexOf gives -1 and
            // the assignment below throws.
            int start = items.IndexOf(startVertex);
            int end = items.IndexOf(endVertex);

            this.AdjacentMatrix[start, end] = 1;
            if (unDirected)
            {
                // Set both ways so each edge can be walked in either direction.
                this.AdjacentMatrix[end, start] = 1;
            }
        }
    }
    #endregion

    #region DFS by recursion algorithm to detect each circle and store them
    int innerStep;                                //Inner cycler step number
    int isRecall;                                 //Control the path back to continue searching for other paths not searched
    Stack<Vertex> loop_stack;                     // Make sure only one stack works in the recursion search
    Vertex heap;
    bool bNewPolygonFound;

    /// <summary>
    /// Called with the current path before each neighbor step. Returning true abandons the current
    /// branch.
    /// </summary>
    public Func<Stack<Vertex>, bool> ShouldRecall;
    //DFS loop stack
    /// <summary>
    /// DFS by recursion
    /// </summary>
    /// <param name="unDirected">Is the Graph undirected</param>
    public void DFSTraverse(bool unDirected = true)
    {
        if (myPolygonSet == null)
        {
            myPolygonSet = new List<List<Vertex>>();
        }

        // Cleared so that getPolygon reflects only this run, even one that finds nothing.
        myPolygonSet.Clear();           //clear the last time Poly Set data

        //There are at least 3 vertex for making a polygon
        if (items.Count < 3)
        {
            return;
        }

        createAdjacentMatrix(unDirected);

        loop_stack = new Stack<Vertex>();

        int i = 0;
        for (int j = items.Count; i < j; i++)               //recursion the vertex, one by one
        {
            // Flags are reset just before the check, so isMarked is always false here and every
            // vertex serves as heap once.
            InitVisited();
            if (!isMarked(items[i]))
            {
                loop_stack = new Stack<Vertex>();
                innerStep = 0;
                isRecall = 0;

                // A cycle closes when the search comes back to heap.
                heap = items[i];

                DFS(heap);
            }
        }
    }
    /// <summary>
    /// Is visited or not.
    /// </summary>
    /// <returns><c>true</c> if this instance is marked the specified v; otherwise, <c>false</c>.</returns>
    /// <param name="v">V.</param>
    private bool isMarked(Vertex v)
    {
        return v.isVisited;
    }
    /// <summary>
    /// Unmark the specified v, so that it can be search again.
    /// </summary>
    /// <param name="v">V.</param>
    private void unMark(Vertex v)
    {
        v.isVisited = false;
    }
    private void Mark(Vertex v)
    {
        v.isVisited = true;
    }
    /// <summary>
    /// Depth first search Traverse
    /// 
    /// 从某个节点出发，继续探寻下一个节点，
    /// 如果不能达到终点则返回前一个节点，
    /// 继续向未探寻过的节点进行查找，直到达到终点
    /// </summary>
    /// <param name="startVertex">Start vertex.</param>
    private void DFS(Vertex startVertex)
    {
        Mark(startVertex);                          //标记为探寻过
        // The stack holds the current path from heap to startVertex.
        loop_stack.Push(startVertex);
        Vertex nextVertax = firstAdjacentVertax(startVertex);
        innerStep++;

        while (true)
        {
            if (nextVertax != null)
            {
                if (this.ShouldRecall != null && this.ShouldRecall(loop_stack))                    //If you want to end DFS by a customized condition
                {
                    isRecall = 1;
                    return;
                }

                // At step 2 the path is heap plus one neighbor, so reaching heap would just walk
                // the same edge back; this two-vertex cycle is skipped.
                if (isMarked(nextVertax) && nextVertax == heap && innerStep == 2)
                {
                    nextVertax = nextAdjacentVertax(startVertex, nextVertax);
                }
                else if (isMarked(nextVertax) && nextVertax == heap && innerStep != 2)
                {//find a loop, output
                    if (loop_stack.Count >= 3)
                    {
                        List<Vertex> tempData = new List<Vertex>();
                        // A Stack enumerates from the top, so tempData runs from the last vertex
                        // back to heap, with heap last.
                        foreach (var item in loop_stack)
                        {
                            tempData.Add(item);
                        }

                        // The same cycle found from another start or in the other direction is
                        // stored only once.
                        if (this.containLoopPath(tempData) == false)
                        {
                            myPolygonSet.Add(tempData);
                        }

                    }
                    nextVertax = nextAdjacentVertax(startVertex, nextVertax);
                }
                else
                {
                    if (!isMarked(nextVertax))
                    {
                        DFS(nextVertax);
                    }
                    // The child finished, so it is popped off the path and unmarked, letting it
                    // appear again in paths through a different route.
                    if (isRecall == 1)
                    {
                        innerStep--;

                        Vertex current = nextVertax;
                        nextVertax = nextAdjacentVertax(startVertex, nextVertax);

                        if (loop_stack.Count > 0)
                        {
                            loop_stack.Pop();
                        }
                        unMark(current);
                        isRecall = 0;
                    }
                    else
                    {
                        nextVertax = nextAdjacentVertax(startVertex, nextVertax);
                    }
                }

            }
            else if (nextVertax == null)
            {
                break;
            }
        }
        // Tells the caller this vertex's neighbors are exhausted, so the caller pops it.
        isRecall = 1;
    }

    bool containLoopPath(List<Vertex> s)
    {
        bool isFound = false;
        foreach (var p in myPolygonSet)
        {
            // Same rule as for holes: equal count plus membership, ignoring order. Here membership
            // uses object references, not keys.
            if (p.Count == s.Count)                                     //alert: if two polygon has the same point number, It will be a trouble
            {
                foreach (Vertex v in s)
                {
                    isFound = true;
                    if (!p.Contains(v))
                    {
                        isFound = false;
                        break;
                    }
                }

                if (isFound)
                {
                    return true;
                }
            }

        }
        return false;
    }

    #region Find Vertex siblings
    /// <summary>
    /// Gets the next adjacent vertax by startVertex's adjacent Vertax list
    /// </summary>
    /// <returns>The first adjacent vertax.</returns>
    /// <param name="startVertex">Start vertex.</param>
    private Vertex firstAdjacentVertax(Vertex startVertex)
    {
        // Neighbors are scanned in items order, starting from the lowest index.
        Vertex startV = items.Find(p => p.key == startVertex.key);
        int start = items.IndexOf(startV);
        int end;
        for (end = 0; end < items.Count; end++)
        {
            if (AdjacentMatrix[start, end] == 1)
            {
                return items[end];
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the next adjacent vertax by startVertex's adjacent Vertax list.
    /// This method will find all the sublings from  the point where  is last time found;
    /// </summary>
    /// <returns>The next adjacent vertax.</returns>
    /// <param name="startVertex">Start vertex.</param>
    /// <param name="nextVertax">Next vertax.</param>
    private Vertex nextAdjacentVertax(Vertex startVertex, Vertex nextVertax)
    {
        Vertex startV = items.Find(p => p.key == startVertex.key);                            //Get the startVertex
        Vertex nextV = items.Find(p => p.key == nextVertax.key);
        int start = items.IndexOf(startV);
        int end = items.IndexOf(nextV);

        int col;
        // Resumes just after nextVertax's index, so each neighbor is tried once, in index order.
        for (col = end + 1; col < items.Count; col++)
        {
            if (AdjacentMatrix[start, col] == 1)
            {
                return items[col];
            }
        }
        return null;
    }

    #endregion

    //InitVisited
    /// <summary>
    /// Clear prefix search tag
    /// </summary>
    private void InitVisited()
    {
        foreach (Vertex v in items)
        {
            v.isVisited = false;
        }
    }

    /// <summary>
    /// Get the polygon.
    /// </summary>
    /// <returns>The polygon.</returns>
    public List<List<Vertex>> getPolygon()
    {

        return this.myPolygonSet;
    }

    /// <summary>
    /// Gets the minimum polygon.
    /// When there have a small polygon contain in a bigger one.
    /// Only return the samllest.
    /// </summary>
    /// <returns>The minimum polygon.</returns>
    public List<List<Vertex>> GetMinPolygon()
    {

        // A polygon is dropped if it includes every vertex of another found polygon. Example: with
        // rings [A,B,C,D,E,F] and [A,B,C], only [A,B,C] is kept.
        List<List<Vertex>> tempList = new List<List<Vertex>>();
        for (int i = 0; i < this.myPolygonSet.Count; i++)
        {
            List<Vertex> singlePoly = this.myPolygonSet[i];                //Lookup for each polygon
            if (this.IsMinPolygon(singlePoly, i))
            {
                tempList.Add(singlePoly);
            }

        }

        return tempList;
    }

    public List<Vertex> GetExternalPolygon()
    {
        // Picks the most vertices. Ties keep the earlier polygon, and the result is null when
        // nothing was found.
        var maxlen = Int32.MinValue;
        List<Vertex> vertices = null;
        for (int i = 0; i < this.myPolygonSet.Count; i++)
        {
            List<Vertex> singlePoly = this.myPolygonSet[i];                //Lookup for each polygon
            if (singlePoly.Count > maxlen)
            {
                vertices = singlePoly;
                maxlen = singlePoly.Count;
            }
        }

        return vertices;
    }

    private bool IsMinPolygon(List<Vertex> list, int index)
    {
        for (int i = 0; i < this.myPolygonSet.Count; i++)
        {
            if (i != index)
            {
                List<Vertex> otherPoly = this.myPolygonSet[i];
                if (this.IsContainOtherPlygon(list, otherPoly))                       //Check whether list is contain other polygon
                {
                    return false;                                                     // if false means not a Min Polygon
                }
            }
        }
        return true;                                                                  // if true means is Min Polygon
    }

    private bool IsContainOtherPlygon(List<Vertex> pa, List<Vertex> pb)
    {
        foreach (var v in pb)
        {
            if (pa.Contains(v) == false)                                               // there is point not contain
            {
                return false;
            }
        }
        return true;                                                                    // if contain all of point , means contain the other polygon
    }
    #endregion

    #region BFS

    /// <summary>
    /// Breadth-first search from the first vertex: every vertex reachable from it is marked visited.
    /// </summary>
    public void BFSTraverse()
    {
        InitVisited();          //The first step also need initial visited
        createAdjacentMatrix();
        // Needs at least one vertex; items[0] throws on an empty graph.
        BFS(items[0]);
    }

    private void BFS(Vertex v)
    {
        Queue<Vertex> queue = new Queue<Vertex>();
        Mark(v);
        queue.Enqueue(v);
        while (queue.Count > 0)
        {
            Vertex current = queue.Dequeue();
            for (Vertex next = firstAdjacentVertax(current); next != null; next = nextAdjacentVertax(current, next))
            {
                if (!isMarked(next))
                {
                    Mark(next);
                    queue.Enqueue(next);
                }
            }
        }
    }

    #endregion

    #region Define Data structure

    public class Vertex                                 //Point of graph().
    {
        public string name;
        public T data;
        public string key;
        public bool isVisited;

        public Vertex(T Vertexdata)
        {
            this.data = Vertexdata;
            // The key is T.ToString(), so data values with the same string count as the same
            // vertex everywhere.
            this.key = Vertexdata.ToString();
        }
    }

    public class Edge                                    //Side of graph 
    {
        public Vertex startVertex;
        public Vertex endVertex;
    }

    public class Triangle
    {
        public Vertex Q0;
        public Vertex Q1;
        public Vertex Q2;
    }
    #endregion
}
