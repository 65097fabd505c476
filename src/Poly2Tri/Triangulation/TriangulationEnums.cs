/*
 * Enumerations for point orientation, the available triangulation algorithm, and unconstrained,
 * constrained or polygon triangulation mode.
 */
namespace Poly2Tri.Triangulation
{
	public enum Orientation
	{
		Clockwise = 0,
		AntiClockwise = 1,
		Collinear = 2
	}

	public enum TriangulationAlgorithm
	{
		DTSweep = 0
	}

	public enum TriangulationMode
	{
		Unconstrained = 0,
		Constrained = 1,
		Polygon = 2
	}
}
