using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamersNetworkTests : EngineTest
{
	private readonly GamersNetwork _network;
	private readonly GamersNetworkImplementation_PGSAndroid _pgs;
	private readonly List<string> _calls = new List<string>();
	private readonly GamersNetwork.Callbacks _callbacks;
	private List<GamersNetworkAchievement> _loaded;

	public GamersNetworkTests()
	{
		EngineHost.platform = RuntimePlatform.Android;
		_network = new GameObject("GamersNetwork").AddComponent<GamersNetwork>();
		_network.logMessages = true;
		_network.achievements.Add(new GamersNetworkAchievement { gamersNetworkID = "first_bridge", pgsID = " CgkI_first " });
		_network.achievements.Add(new GamersNetworkAchievement { gamersNetworkID = "hundred_bridges", pgsID = "CgkI_hundred" });
		_network.leaderboards.Add(new GamersNetworkLeaderboard { gamersNetworkID = "best_time", pgsID = "CgkI_board " });
		PlayGameServices.DefineAchievement("CgkI_first", "First bridge", 0);
		PlayGameServices.DefineAchievement("CgkI_hundred", "Hundred bridges", 100);
		PlayGameServices.DefineLeaderboard("CgkI_board");
		_pgs = new GamersNetworkImplementation_PGSAndroid(_network);
		_callbacks = new GamersNetwork.Callbacks {
			playerAuthenticated = () => _calls.Add("authenticated"),
			reportAchievementSuccess = id => _calls.Add("achievement " + id),
			reportLeaderboardSuccess = id => _calls.Add("leaderboard " + id),
			achievementsLoadingSuccess = list => _loaded = list,
			playerLoggedOut = () => _calls.Add("logged out")
		};
	}

	private static void AddGPGManager()
	{
		new GameObject("GPGManager").AddComponent<GPGManager>();
	}

	[Fact]
	public void SignsInReportsAndLoadsAchievements()
	{
		AddGPGManager();
		_pgs.Initialize(_callbacks);
		_pgs.ReportAchievement(_network.achievements[0], 100f);
		_pgs.ReportAchievement(_network.achievements[1], 42.7f);
		_pgs.ReportLeaderboardScore(_network.leaderboards[0], 1234);
		_pgs.LoadAchievements();
		_pgs.CalledEverySecond();

		Assert.Equal(new[] { "authenticated", "achievement first_bridge", "achievement hundred_bridges", "leaderboard best_time" }, _calls);
		Assert.Equal(new[] { "CgkI_first:100", "CgkI_hundred:42" }, _loaded.Select(a => a.pgsID + ":" + a._successfullyReportedPercentValue));
		Assert.Equal("Hundred bridges", _loaded[1].title);
	}

	[Fact]
	public void AnAlreadySignedInPlayerIsAuthenticatedAtOnce()
	{
		PlayGameServices.authenticate();
		_pgs.Initialize(_callbacks);

		Assert.Equal(new[] { "authenticated" }, _calls);
		Assert.DoesNotContain("Log: GamersNetwork_PGSAndroid: auth", logs);
	}

	[Fact]
	public void ASignInWithoutTheEventIsFoundByPollingOnce()
	{
		_pgs.Initialize(_callbacks);
		Assert.Empty(_calls);
		_pgs.CalledEverySecond();
		_pgs.CalledEverySecond();

		Assert.Equal(new[] { "authenticated" }, _calls);
	}

	[Fact]
	public void LoadedPercentComesFromStepsAndState()
	{
		PlayGameServices.DefineAchievement("CgkI_steps", "Ten steps", 10);
		PlayGameServices.DefineAchievement("CgkI_none", "No steps", 0);
		PlayGameServices.authenticate();
		PlayGameServices.incrementAchievement("CgkI_steps", 3);
		PlayGameServices.unlockAchievement("CgkI_first", true);
		_pgs.Initialize(_callbacks);
		_pgs.LoadAchievements();
		_pgs.CalledEverySecond();

		var percent = _loaded.ToDictionary(a => a.pgsID, a => a._successfullyReportedPercentValue);
		Assert.Equal(30f, percent["CgkI_steps"], 3);
		Assert.Equal(100f, percent["CgkI_first"]);
		Assert.Equal(0f, percent["CgkI_none"]);
		Assert.Equal(0f, percent["CgkI_hundred"]);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(5, false)]
	public void AnEmptyListKeepsTheLoadPendingForAtMostFiveTries(int emptyPolls, bool loads)
	{
		_pgs.Initialize(_callbacks);
		PlayGameServices.signOut();
		_pgs.LoadAchievements();
		for (int i = 0; i < emptyPolls; i++) _pgs.CalledEverySecond();
		Assert.Null(_loaded);

		PlayGameServices.authenticate();
		_pgs.CalledEverySecond();
		Assert.Equal(loads, _loaded != null);
	}

	[Fact]
	public void ShowsLogsOutAndDeinitializes()
	{
		AddGPGManager();
		_pgs.Initialize(_callbacks);
		_pgs.ShowAchievements();
		_pgs.ShowLeaderboard(_network.leaderboards[0]);
		_pgs.ShowLeaderboard(null);
		Assert.Equal(new[] {
			"Log: PlayGameServices: would show the achievements",
			"Log: PlayGameServices: would show leaderboard CgkI_board (AllTime)",
			"Log: PlayGameServices: would show all leaderboards" }, logs.Where(l => l.Contains("would show")));

		_pgs.DeInitialize();
		PlayGameServices.authenticate();
		PlayGameServices.submitScore("CgkI_board", 5);
		Assert.Equal(new[] { "authenticated" }, _calls);

		_pgs.Initialize(_callbacks);
		_pgs.Logout();
		Assert.False(_pgs.IsPlayerAuthenticated());
		Assert.Equal("logged out", _calls.Last());
	}
}
