/*
 * Combinable vertex attribute flags; Lightmap reuses Texture1's bit, and All sets all eight bits.
 */
namespace RALMEREL
{
	[System.Flags]
	internal enum GARVEDEX_VertexAttributes
	{
		Position = 1,
		Texture0 = 2,
		Texture1 = 4,
		Lightmap = 4,
		Texture2 = 8,
		Texture3 = 16,
		Color = 32,
		Normal = 64,
		Tangent = 128,
		All = 255
	}
}
