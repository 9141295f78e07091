using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's achievements and leaderboards, each carrying its ID for every implementation. On
/// Android it starts the Play Games implementation, which reports results back through callbacks;
/// the game reports, loads, shows and logs out through Implementation.
/// </summary>
public class GamersNetwork : MonoBehaviour
{
	/// <summary>
	/// Filled by the game; a member left unset does nothing.
	/// </summary>
	public class Callbacks
	{
		public Action playerAuthenticated = delegate { };
		public Action<string> reportAchievementSuccess = delegate { };
		public Action<string> reportAchievementFailed = delegate { };
		public Action<string> reportLeaderboardSuccess = delegate { };
		public Action<string> reportLeaderboardFailed = delegate { };
		public Action<List<GamersNetworkAchievement>> achievementsLoadingSuccess = delegate { };
		public Action playerLoggedOut = delegate { };
	}

	public bool logMessages;

	public Callbacks callbacks = new Callbacks();

	/// <summary>
	/// Null until Start, and on platforms without an implementation.
	/// </summary>
	public IGamersNetworkImplementation Implementation { get; private set; }

	private float _secondsSinceCalled;

	void Start()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Implementation = new GamersNetworkImplementation_PGSAndroid(this);
			Implementation.Initialize(callbacks);
		}
	}

	void Update()
	{
		if (Implementation == null)
			return;
		_secondsSinceCalled += Time.deltaTime;
		if (_secondsSinceCalled >= 1f)
		{
			_secondsSinceCalled -= 1f;
			Implementation.CalledEverySecond();
		}
	}

	void OnDestroy()
	{
		if (Implementation != null)
			Implementation.DeInitialize();
	}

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
