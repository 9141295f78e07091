using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's achievements and leaderboards, each carrying its ID for every implementation. An
/// implementation reports results back through Callbacks.
/// </summary>
public class GamersNetwork : MonoBehaviour
{
	public class Callbacks
	{
		public Action playerAuthenticated;
		public Action<string> reportAchievementSuccess;
		public Action<string> reportLeaderboardSuccess;
		public Action<List<GamersNetworkAchievement>> achievementsLoadingSuccess;
		public Action playerLoggedOut;
	}

	public bool logMessages;

	public List<GamersNetworkAchievement> achievements;

	public List<GamersNetworkLeaderboard> leaderboards;

	/// <summary>
	/// The implementation reports IDs trimmed, so the entries' IDs are compared trimmed. Null when
	/// none matches.
	/// </summary>
	public GamersNetworkAchievement GetAchievementWithImplementationID(string implementationID)
	{
		return achievements.Find(x => x.pgsID != null && x.pgsID.Trim() == implementationID);
	}

	public GamersNetworkLeaderboard GetLeaderboardWithImplementationID(string implementationID)
	{
		return leaderboards.Find(x => x.pgsID != null && x.pgsID.Trim() == implementationID);
	}
}

/// <summary>
/// An entry's ID on each implementation.
/// </summary>
[Serializable]
public class GamersNetworkImplementationIDs
{
	public string pgsID;
}

[Serializable]
public class GamersNetworkAchievement : GamersNetworkImplementationIDs
{
	public string gamersNetworkID;
	public string title;
	public float _successfullyReportedPercentValue;
}

[Serializable]
public class GamersNetworkLeaderboard : GamersNetworkImplementationIDs
{
	public string gamersNetworkID;
}
