// Stand-in for the Play Games plug-in's GPGManager (a plug-in that can't be had here). As with
// the plug-in, the service's results reach the game through the GPGManager object in the scene:
// PlayGameServices raises these events only while one is there.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGManager : MonoBehaviour
{
	public static event Action<string> authenticationSucceededEvent;
	// The local sign-in never fails, so this event is never raised.
	public static event Action<string> authenticationFailedEvent { add { } remove { } }
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;

	private static bool _Reaches()
	{
		return FindObjectOfType<GPGManager>() != null;
	}

	internal static void RaiseAuthenticationSucceeded(string playerId)
	{
		if (_Reaches() && authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
	}

	internal static void RaiseUnlockAchievement(string id, bool succeeded, bool newlyUnlocked, string error)
	{
		if (!_Reaches()) return;
		if (succeeded && unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked);
		if (!succeeded && unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error);
	}

	internal static void RaiseSubmitScore(string id, bool succeeded, Dictionary<string, object> data, string error)
	{
		if (!_Reaches()) return;
		if (succeeded && submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, data);
		if (!succeeded && submitScoreFailedEvent != null) submitScoreFailedEvent(id, error);
	}
}
