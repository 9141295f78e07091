// Stand-in for the Play Games plug-in's PlayGameServices (a sign-in and games service that can't
// be had here). A local player signs in; achievements and leaderboards are the ones the host
// defines, kept in memory. Nothing is shown: the show calls log what they would show.
using System.Collections.Generic;
using UnityEngine;

public class GPGAchievementMetadata
{
	public string achievementId;
	public string name;
	/// <summary>
	/// 0 unlocked, 1 revealed.
	/// </summary>
	public int state = 1;
	public int completedSteps;
	public int numberOfSteps;
}

public static class PlayGameServices
{
	private const string LOCAL_PLAYER = "local player";

	private static bool _signedIn;

	/// <summary>
	/// The host's part: false makes authenticate sign in without raising the event.
	/// </summary>
	public static bool SignInRaisesEvent = true;
	private static readonly Dictionary<string, GPGAchievementMetadata> _achievements = new Dictionary<string, GPGAchievementMetadata>();
	private static readonly HashSet<string> _leaderboards = new HashSet<string>();

	/// <summary>
	/// The host's part: defines an achievement (numberOfSteps 0 for one that is only unlocked).
	/// </summary>
	public static void DefineAchievement(string achievementId, string name, int numberOfSteps)
	{
		_achievements[achievementId] = new GPGAchievementMetadata { achievementId = achievementId, name = name, numberOfSteps = numberOfSteps };
	}

	/// <summary>
	/// The host's part: defines a leaderboard.
	/// </summary>
	public static void DefineLeaderboard(string leaderboardId)
	{
		_leaderboards.Add(leaderboardId);
	}

	/// <summary>
	/// The host's part: forgets every definition, signs the player out and raises sign-in events.
	/// </summary>
	public static void Clear()
	{
		_achievements.Clear();
		_leaderboards.Clear();
		_signedIn = false;
		SignInRaisesEvent = true;
	}

	public static void authenticate()
	{
		_signedIn = true;
		if (SignInRaisesEvent) GPGManager.RaiseAuthenticationSucceeded(LOCAL_PLAYER);
	}

	public static bool isSignedIn()
	{
		return _signedIn;
	}

	public static void signOut()
	{
		_signedIn = false;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		_Progress(achievementId, int.MaxValue, false);
	}

	/// <summary>
	/// Refused for an achievement that has no steps (unlock only).
	/// </summary>
	public static void incrementAchievement(string achievementId, int numSteps)
	{
		_Progress(achievementId, numSteps, true);
	}

	private static void _Progress(string achievementId, int steps, bool increment)
	{
		GPGAchievementMetadata achievement = null;
		string error = !_signedIn ? "not signed in"
			: !_achievements.TryGetValue(achievementId, out achievement) ? "unknown achievement"
			: increment && achievement.numberOfSteps == 0 ? "not incremental" : null;
		if (error != null)
		{
			GPGManager.RaiseUnlockAchievement(achievementId, false, false, error);
			return;
		}
		bool wasUnlocked = achievement.state == 0;
		long completed = (long)achievement.completedSteps + steps;
		achievement.completedSteps = (int)System.Math.Min(completed, achievement.numberOfSteps);
		if (completed >= achievement.numberOfSteps)
		{
			achievement.state = 0;
		}
		GPGManager.RaiseUnlockAchievement(achievementId, true, !wasUnlocked && achievement.state == 0, null);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!_signedIn || !_leaderboards.Contains(leaderboardId))
		{
			GPGManager.RaiseSubmitScore(leaderboardId, false, null, _signedIn ? "unknown leaderboard" : "not signed in");
			return;
		}
		var data = new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", score } };
		GPGManager.RaiseSubmitScore(leaderboardId, true, data, null);
	}

	/// <summary>
	/// Empty while nobody is signed in.
	/// </summary>
	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		var list = new List<GPGAchievementMetadata>();
		if (_signedIn)
		{
			foreach (GPGAchievementMetadata a in _achievements.Values)
			{
				list.Add(new GPGAchievementMetadata { achievementId = a.achievementId, name = a.name, state = a.state, completedSteps = a.completedSteps, numberOfSteps = a.numberOfSteps });
			}
		}
		return list;
	}

	public static void showAchievements()
	{
		Debug.Log("PlayGameServices: would show the achievements");
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		Debug.Log("PlayGameServices: would show leaderboard " + leaderboardId + " (" + timeScope + ")");
	}

	public static void showLeaderboards()
	{
		Debug.Log("PlayGameServices: would show all leaderboards");
	}
}
