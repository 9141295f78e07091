// Stand-in for the water package's WaterBase (a plug-in that can't be had here): the quality
// settings only, it renders nothing.
using UnityEngine;

/// <summary>
/// Higher quality has the higher number.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0
}

public class WaterBase : MonoBehaviour
{
	public WaterQuality waterQuality = WaterQuality.High;

	public bool edgeBlend = true;
}
