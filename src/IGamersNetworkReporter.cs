/*
 * Reports achievement progress as a float percent and leaderboard scores as a long, each returning
 * an error code.
 */
using UnityEngine;

public interface IGamersNetworkReporter
{
	GamersNetworkError ReportAchievement(GamersNetworkAchievement achievement, float percent);
	GamersNetworkError ReportLeaderboardScore(GamersNetworkLeaderboard leaderboard, long score);
}
