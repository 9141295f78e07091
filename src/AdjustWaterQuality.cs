/*
 * Lowers the WaterBase quality once at Awake from the project quality level. Level 2 gives Medium,
 * levels 0 and 1 turn off edge blending and give Low, and higher levels keep High.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AdjustWaterQuality")]
[RequireComponent (typeof (WaterBase))]
public class AdjustWaterQuality : MonoBehaviour
{
	private void Awake()
	{
		WaterBase thisWater = this.GetComponent<WaterBase>();
		
		WaterQuality wantedQuality = WaterQuality.High;
		if(QualitySettings.GetQualityLevel() <= 2)
		{
			wantedQuality = WaterQuality.Medium;
			if(QualitySettings.GetQualityLevel() <= 1)
			{
				thisWater.edgeBlend = false;
				if(this.IsLowPixelPerformanceDevice())
				{
					wantedQuality = WaterQuality.Low - 1;
				}
				else
				{
					wantedQuality = WaterQuality.Low;
				}
			}
		}
		// A WaterBase already set below the wanted value stays as it is.
		if(wantedQuality < thisWater.waterQuality)
		{
			thisWater.waterQuality = wantedQuality;
		}
	}
	
	
	public bool IsLowPixelPerformanceDevice()
	{
		return false;
	}
}
