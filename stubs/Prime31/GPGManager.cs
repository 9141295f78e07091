// Stand-in for the Play Games plug-in's GPGManager (a plug-in that can't be had here): the events
// through which PlayGameServices reports the service's results to the game.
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

	internal static void RaiseAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
	}

	internal static void RaiseUnlockAchievement(string id, bool succeeded, bool newlyUnlocked, string error)
	{
		if (succeeded && unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked);
		if (!succeeded && unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error);
	}

	internal static void RaiseSubmitScore(string id, bool succeeded, Dictionary<string, object> data, string error)
	{
		if (succeeded && submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, data);
		if (!succeeded && submitScoreFailedEvent != null) submitScoreFailedEvent(id, error);
	}
}
