/*
 * At Awake, picks quality level 0 for screens at most 512 pixels wide, otherwise level 1; for
 * example, a width of 480 gives level 0.
 */
using UnityEngine;


[AddComponentMenu("Scripts/SetQualityLevel")]
public class SetQualityLevel : MonoBehaviour
{
	private void Awake()
	{
		SetQualityDependingOnDevice();
	}
	
	
	public static void SetQualityDependingOnDevice()
	{
		if (Screen.width <= 512) 
		{
			QualitySettings.SetQualityLevel(0);
		}
		else
		{
			QualitySettings.SetQualityLevel(1);
		}
		
	}

}
