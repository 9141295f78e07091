/*
 * Enumerates how bridge links get material color, with Undefined first and so the zero default.
 */
using TordeRel;

public enum BridgeLinkMaterialType
{
	Undefined,
	NoColor,
	MaterialColor,
	VertexColor
}
