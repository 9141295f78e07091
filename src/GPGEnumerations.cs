using UnityEngine;


/** Google Play Game Services specific enumerations **/
public enum GPGLeaderboardTimeScope
{
	/// <summary>
	/// Unknown is -1 and there is no 0, so a default-initialized value matches no named scope.
	/// </summary>
	Unknown = -1,
	Today = 1,
	ThisWeek = 2,
	AllTime = 3
};

public enum GPGToastPlacement
{
	Top = 0,
	Bottom = 1,
	Center = 2
}
