/// <summary>
/// Contract for a gamers-network backend: initialize with callbacks, check authentication, load,
/// reset and show achievements, show leaderboards, take the every-second call, log out, and report
/// progress through the inherited reporter methods.
/// </summary>
public interface IGamersNetworkImplementation : IGamersNetworkReporter
{
	GamersNetworkError Initialize(GamersNetwork.Callbacks callbacks);
	bool IsPlayerAuthenticated();
	string GetImplementationID(GamersNetworkImplementationIDs implementationIDs);
	GamersNetworkError LoadAchievements();
	GamersNetworkError ResetAchievements();
	GamersNetworkError ShowAchievements();
	GamersNetworkError ShowLeaderboard(GamersNetworkLeaderboard leaderboard);
	void DeInitialize();
	void CalledEverySecond();
	void Logout();
}
