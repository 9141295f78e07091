using UnityEngine;

/// <summary>
/// The region and level whose badges the BadgeMaterial icons below it show.
/// </summary>
public class BadgeMenu : MonoBehaviour
{
	public int region;

	public int level;
}
