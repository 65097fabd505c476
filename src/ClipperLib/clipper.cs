namespace ClipperLib
{
    /// <summary>
    /// The boolean operation applied between subject and clip polygons.
    /// </summary>
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
    public enum PolyType { ptSubject, ptClip };
    //By far the most widely used winding rules for polygon filling are EvenOdd and NonZero (GDI, GDI+, XLib, OpenGL, Cairo, AGG, Quartz, SVG, Gr32)
    //Others rules include Positive, Negative and ABS_GTR_EQ_TWO (only in OpenGL)
    //see http://glprogramming.com/red/chapter11.html
    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };

    internal enum EdgeSide { esLeft, esRight };
    internal enum Direction { dRightToLeft, dLeftToRight };

    /// <summary>
    /// Corner style used when offsetting paths.
    /// </summary>
    public enum JoinType
    {
        jtSquare = 0,
        jtRound = 1,
        jtMiter = 2
    };
    /// <summary>
    /// The closed types treat the path as closed. The open types set how the ends of an open path
    /// are capped when offset.
    /// </summary>
    public enum EndType
    {
        etClosedPolygon = 0,
        etClosedLine = 1,
        etOpenButt = 2,
        etOpenSquare = 3,
        etOpenRound = 4
    };



} //ClipperLib namespace
