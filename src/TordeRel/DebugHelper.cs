/*
 * Draws an X of two diagonal debug lines in the XY plane, centred on a position. With lineLength
 * 2, each line runs between the offsets (-1,-1) and (1,1), so each line is about 2.83 long.
 */
using UnityEngine;

namespace TordeRel
{
	public static class DebugHelper
	{
	    public static void DrawX(Vector3 position, float lineLength, Color color, float duration = 0.0f)
	    {
	        var radius = lineLength / 2;
	
	        var line1 = new Vector3(1, 1, 0) * radius;
	        var line2 = new Vector3(1, -1, 0) * radius;
	
	        Debug.DrawLine(position - line1, position + line1, color, duration);
	        Debug.DrawLine(position - line2, position + line2, color, duration);
	    }
	}
}
