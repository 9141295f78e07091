/*
 * Tests GamersNetwork's Play Games path on Android. The constructor sets up two achievements and
 * one leaderboard whose pgsIDs are partly space-padded, and defines the trimmed ids and step
 * counts with PlayGameServices. It also points every callback at _calls or _loaded. Tests move
 * frames forward so that sign-in, reporting and the polled achievement loads can happen, then
 * compare the callbacks and logs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamersNetworkTests : EngineTest
{
	private readonly GamersNetwork _network;
	private readonly List<string> _calls = new List<string>();
	private List<GamersNetworkAchievement> _loaded;

	public GamersNetworkTests()
	{
		EngineHost.platform = RuntimePlatform.Android;
		_network = new GameObject("GamersNetwork").AddComponent<GamersNetwork>();
		_network.logMessages = true;
		// Padded pgsID; the reports still succeed and load back as "CgkI_first", matching the
		// trimmed definition.
		_network.achievements.Add(new GamersNetworkAchievement { gamersNetworkID = "first_bridge", pgsID = " CgkI_first " });
		_network.achievements.Add(new GamersNetworkAchievement { gamersNetworkID = "hundred_bridges", pgsID = "CgkI_hundred" });
		_network.leaderboards.Add(new GamersNetworkLeaderboard { gamersNetworkID = "best_time", pgsID = "CgkI_board " });
		PlayGameServices.DefineAchievement("CgkI_first", "First bridge", 0);
		PlayGameServices.DefineAchievement("CgkI_hundred", "Hundred bridges", 100);
		PlayGameServices.DefineLeaderboard("CgkI_board");
		// Callbacks receive the gamersNetworkID, not the pgsID, so the expected strings use names
		// such as first_bridge.
		_network.callbacks = new GamersNetwork.Callbacks {
			playerAuthenticated = () => _calls.Add("authenticated"),
			reportAchievementSuccess = id => _calls.Add("achievement " + id),
			reportAchievementFailed = id => _calls.Add("achievement failed " + id),
			reportLeaderboardSuccess = id => _calls.Add("leaderboard " + id),
			reportLeaderboardFailed = id => _calls.Add("leaderboard failed " + id),
			achievementsLoadingSuccess = list => _loaded = list,
			playerLoggedOut = () => _calls.Add("logged out")
		};
	}

	[Fact]
	public void SignsInReportsAndLoadsAchievements()
	{
		// The first frame signs the player in, which raises playerAuthenticated.
		EngineHost.Frame();
		_network.Implementation.ReportAchievement(_network.achievements[0], 100f);
		// On a 100-step achievement, 42.7 percent loads back as 42, so the value is cut to whole
		// steps.
		_network.Implementation.ReportAchievement(_network.achievements[1], 42.7f);
		_network.Implementation.ReportLeaderboardScore(_network.leaderboards[0], 1234);
		_network.Implementation.LoadAchievements();
		EngineHost.Frame(1f);

		Assert.Equal(new[] { "authenticated", "achievement first_bridge", "achievement hundred_bridges", "leaderboard best_time" }, _calls);
		Assert.Equal(new[] { "CgkI_first:100", "CgkI_hundred:42" }, _loaded.Select(a => a.pgsID + ":" + a._successfullyReportedPercentValue));
		Assert.Equal("Hundred bridges", _loaded[1].title);
	}

	[Fact]
	public void RefusedReportsAreReportedAsFailures()
	{
		EngineHost.Frame();
		// A fractional percent on an achievement defined with 0 steps is reported as a failure.
		_network.Implementation.ReportAchievement(_network.achievements[0], 42.7f);
		PlayGameServices.signOut();
		// Signed out, the score report fails.
		_network.Implementation.ReportLeaderboardScore(_network.leaderboards[0], 1234);

		Assert.Equal(new[] { "authenticated", "achievement failed first_bridge", "leaderboard failed best_time" }, _calls);
	}

	[Fact]
	public void AnAlreadySignedInPlayerIsAuthenticatedAtOnce()
	{
		PlayGameServices.authenticate();
		EngineHost.Frame();

		Assert.Equal(new[] { "authenticated" }, _calls);
		// Already signed in before the first frame, the player is authenticated without the auth
		// log line.
		Assert.DoesNotContain("Log: GamersNetwork_PGSAndroid: auth", logs);
	}

	[Fact]
	public void ASignInWithoutTheEventIsFoundByPollingOnce()
	{
		// With no sign-in event, the first frame reports nothing; a later one-second poll finds
		// the signed-in player, and only one authenticated call results.
		PlayGameServices.SignInRaisesEvent = false;
		EngineHost.Frame();
		Assert.Empty(_calls);
		EngineHost.Frame(1f);
		EngineHost.Frame(1f);

		Assert.Equal(new[] { "authenticated" }, _calls);
	}

	[Fact]
	public void LoadedPercentComesFromStepsAndState()
	{
		_network.callbacks = new GamersNetwork.Callbacks { achievementsLoadingSuccess = list => _loaded = list };
		PlayGameServices.DefineAchievement("CgkI_steps", "Ten steps", 10);
		PlayGameServices.DefineAchievement("CgkI_none", "No steps", 0);
		PlayGameServices.authenticate();
		PlayGameServices.incrementAchievement("CgkI_steps", 3);
		PlayGameServices.unlockAchievement("CgkI_first", true);
		EngineHost.Frame();
		_network.Implementation.LoadAchievements();
		EngineHost.Frame(1f);

		// 3 of 10 steps gives 30; an unlocked 0-step achievement gives 100; locked ones give 0,
		// whether or not they have steps.
		var percent = _loaded.ToDictionary(a => a.pgsID, a => a._successfullyReportedPercentValue);
		Assert.Equal(30f, percent["CgkI_steps"], 3);
		Assert.Equal(100f, percent["CgkI_first"]);
		Assert.Equal(0f, percent["CgkI_none"]);
		Assert.Equal(0f, percent["CgkI_hundred"]);
		// Achievements with 0 steps must load without any exception being logged.
		Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(5, false)]
	public void AnEmptyListKeepsEachLoadPendingForAtMostFiveTries(int emptyPolls, bool loads)
	{
		EngineHost.Frame();
		PlayGameServices.signOut();
		_network.Implementation.LoadAchievements();
		// Signed out, every poll returns an empty list; with 4 such polls the load is still
		// pending, while the fifth ends it.
		Frames(emptyPolls, 1f);
		Assert.Null(_loaded);

		PlayGameServices.authenticate();
		EngineHost.Frame(1f);
		Assert.Equal(loads, _loaded != null);

		_loaded = null;
		// A new request starts its own tries, so it loads even after the earlier one gave up.
		_network.Implementation.LoadAchievements();
		EngineHost.Frame(1f);
		Assert.NotNull(_loaded);
	}

	[Fact]
	public void ShowsLogsOutAndDeinitializes()
	{
		EngineHost.Frame();
		_network.Implementation.ShowAchievements();
		_network.Implementation.ShowLeaderboard(_network.leaderboards[0]);
		// A null leaderboard shows every leaderboard rather than one.
		_network.Implementation.ShowLeaderboard(null);
		Assert.Equal(new[] {
			"Log: PlayGameServices: would show the achievements",
			"Log: PlayGameServices: would show leaderboard CgkI_board (AllTime)",
			"Log: PlayGameServices: would show all leaderboards" }, logs.Where(l => l.Contains("would show")));

		_network.Implementation.Logout();
		Assert.False(_network.Implementation.IsPlayerAuthenticated());
		Assert.Equal(new[] { "authenticated", "logged out" }, _calls);

		// After the object is destroyed, later PlayGameServices events must not reach the
		// callbacks.
		UnityEngine.Object.DestroyImmediate(_network.gameObject);
		PlayGameServices.authenticate();
		PlayGameServices.submitScore("CgkI_board", 5);
		Assert.Equal(new[] { "authenticated", "logged out" }, _calls);
	}
}
