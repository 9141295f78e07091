/*
 * Adapts the shared GamersNetwork interface to Play Game Services on Android. Initialize
 * subscribes handlers to GPGManager events and starts sign-in, and each success or failure event
 * is translated back into the shared IDs before it reaches the GamersNetwork.Callbacks. Reporting
 * and UI calls forward trimmed pgsID values to PlayGameServices. Achievement loading is not
 * event-driven: LoadAchievements only arms a flag, and CalledEverySecond polls the metadata a
 * limited number of times. CalledEverySecond also detects a sign-in that happened without an
 * event. DeInitialize removes the handlers and drops the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamersNetworkImplementation_PGSAndroid : IGamersNetworkReporter, IGamersNetworkImplementation
{
   
    GamersNetwork _gamersNetwork = null;
    /// <summary>
    /// Initialize sets this and DeInitialize clears it; every event handler and Logout call through
    /// it.
    /// </summary>
    GamersNetwork.Callbacks _callbacks = null;
    /// <summary>
    /// Records whether playerAuthenticated has already been sent, so that CalledEverySecond reports
    /// a sign-in that arrived without an event exactly once.
    /// </summary>
    bool _lastLoggedInState = false;
    /// <summary>
    /// Marks a pending load request; _loadTries counts the polls spent on it and LoadAchievements
    /// resets it to 0.
    /// </summary>
    bool _loadAchievements = false;
    int _loadTries = 0;
    /// <summary>
    /// Limits how many polls with a pending achievement load are made for each LoadAchievements call.
    /// </summary>
    int _maxLoadTries = 5;

    public GamersNetworkImplementation_PGSAndroid(GamersNetwork gamersNetwork)
    {
        _gamersNetwork = gamersNetwork;
        _lastLoggedInState = false;
    }

	public GamersNetworkError Initialize(GamersNetwork.Callbacks callbacks)
	{
        this._callbacks = callbacks;
		
		// Handlers are registered before authenticate starts so its result event is not missed;
		// _callbacks must already be set because _OnUserLoggedIn calls through it.
		_RegisterCallbackEvents();
		if(IsPlayerAuthenticated() != true)
        {
            _lastLoggedInState = false;

            if(_gamersNetwork.logMessages == true)
                Debug.Log("GamersNetwork_PGSAndroid: auth");
			
			PlayGameServices.authenticate();
		}
		else
		{
			// The player is already signed in, so no event will follow; the login path runs
			// directly with no user ID.
			_OnUserLoggedIn(null);
		}
		
		return GamersNetworkError.Success;
	}
	
	void _RegisterCallbackEvents()
	{
		GPGManager.authenticationFailedEvent += _OnAuthenticationFailed;
        GPGManager.authenticationSucceededEvent += _OnUserLoggedIn;
        GPGManager.unlockAchievementFailedEvent += _OnReportAchievementFailed;
        GPGManager.unlockAchievementSucceededEvent += _OnReportAchievementSuccess;
        GPGManager.submitScoreFailedEvent += _OnReportLeaderboardFailed;
        GPGManager.submitScoreSucceededEvent += _OnReportLeaderboardSuccess;
	}
	
	void _UnregisterCallbackEvents()
	{
		GPGManager.authenticationFailedEvent -= _OnAuthenticationFailed;
        GPGManager.authenticationSucceededEvent -= _OnUserLoggedIn;
        GPGManager.unlockAchievementFailedEvent -= _OnReportAchievementFailed;
        GPGManager.unlockAchievementSucceededEvent -= _OnReportAchievementSuccess;
        GPGManager.submitScoreFailedEvent -= _OnReportLeaderboardFailed;
        GPGManager.submitScoreSucceededEvent -= _OnReportLeaderboardSuccess;
	}
	
	void _OnAuthenticationFailed(string error)
	{
		Debug.LogWarning("Play Game Services: Player failed to authenticate: " + error);    
	}
	
	void _OnUserLoggedIn(string userID)
	{
        if(_gamersNetwork.logMessages == true)
            Debug.Log("GamersNetwork_PGSAndroid: _OnUserLoggedIn");
        _lastLoggedInState = true;

        _callbacks.playerAuthenticated();
    }
	
	void _OnReportAchievementSuccess(string implementationID, bool first)
    {
        // The event carries the Play Game Services ID; the lookup on _gamersNetwork finds the
        // achievement whose gamersNetworkID the callback expects.
        GamersNetworkAchievement gamersNetworkAchievement =  _gamersNetwork.GetAchievementWithImplementationID(implementationID);
        
        _callbacks.reportAchievementSuccess(gamersNetworkAchievement.gamersNetworkID);
    }
	
	void _OnReportAchievementFailed(string implementationID, string error)
    {
        GamersNetworkAchievement gamersNetworkAchievement = _gamersNetwork.GetAchievementWithImplementationID(implementationID);

        _callbacks.reportAchievementFailed(gamersNetworkAchievement.gamersNetworkID);
	} 
	
	void _OnReportLeaderboardSuccess(string implementationID, Dictionary<string, object> data)
    {
        GamersNetworkLeaderboard gamersNetworkLeaderboard =  _gamersNetwork.GetLeaderboardWithImplementationID(implementationID);
        
        _callbacks.reportLeaderboardSuccess(gamersNetworkLeaderboard.gamersNetworkID);
    }
	
	void _OnReportLeaderboardFailed(string implementationID, string error)
    {
        GamersNetworkLeaderboard gamersNetworkLeaderboard = _gamersNetwork.GetLeaderboardWithImplementationID(implementationID);
        
        _callbacks.reportLeaderboardFailed(gamersNetworkLeaderboard.gamersNetworkID);
	} 
	
	public GamersNetworkError ReportAchievement(GamersNetworkAchievement achievement, float percent)
	{
        // A value of 99.9 or more unlocks the achievement. Anything lower is truncated and sent as
        // an increment, so 99.5 sends 99 rather than unlocking.
        if(percent >= 99.9f)
            PlayGameServices.unlockAchievement(this._TrimSpaces(achievement.pgsID), true);
        else
            PlayGameServices.incrementAchievement(this._TrimSpaces(achievement.pgsID), (int)percent);

        
		return GamersNetworkError.Success;
	}
	
	public GamersNetworkError ReportLeaderboardScore(GamersNetworkLeaderboard leaderboard, long score)
	{
        PlayGameServices.submitScore(this._TrimSpaces(leaderboard.pgsID), score);
        
		return GamersNetworkError.Success;
	}
	
	public string GetImplementationID(GamersNetworkImplementationIDs implementationIDs)
	{
        return implementationIDs.pgsID;
	}
	
    public bool IsPlayerAuthenticated()
    {
        return PlayGameServices.isSignedIn();
    }
	
	/// <summary>
	/// This only arms the request; CalledEverySecond reads the metadata later and reports it
	/// through achievementsLoadingSuccess.
	/// </summary>
	public GamersNetworkError LoadAchievements()
	{
        _loadAchievements = true;
        _loadTries = 0;
		
		return GamersNetworkError.Success;
	}

    private void _LoadAchievementInfos(List<GPGAchievementMetadata> achievementList)
    {
        List<GamersNetworkAchievement> achievements = new List<GamersNetworkAchievement>();

        // A null list produces no callback at all.
        if (achievementList != null)
        {
            Debug.Log("try to load Achievements");
            int achievementCount = achievementList.Count;
            for (int i = 0; i < achievementCount; ++i)
            {
                GPGAchievementMetadata achievement = achievementList[i];

                GamersNetworkAchievement a = new GamersNetworkAchievement();
                a.title = achievement.name;

                // State 0 counts as fully unlocked. Otherwise progress comes from the steps: 3 of
                // 4 steps gives 3 * 25 = 75, and an achievement with 0 steps gives 0.
                if (achievement.state == 0)
                {
                    a._successfullyReportedPercentValue = 100;
                }
                else
                {
                    if (achievement.numberOfSteps == 0)
                    {
                        a._successfullyReportedPercentValue = 0;
                    }
                    else
                    {
                        a._successfullyReportedPercentValue = achievement.completedSteps * (100.0f / achievement.numberOfSteps);
                    }
                }
                a.pgsID = achievement.achievementId;

                achievements.Add(a);
            }
            this._callbacks.achievementsLoadingSuccess(achievements);
        }
    }
	
	public GamersNetworkError ResetAchievements()
	{
        return GamersNetworkError.Success;
	}

	public GamersNetworkError ShowAchievements()
	{
		PlayGameServices.showAchievements();

		return GamersNetworkError.Success;
	}

    /// <summary>
    /// Only leading and trailing whitespace is removed; inner spaces are kept.
    /// </summary>
    private string _TrimSpaces(string s)
    {
        return s.Trim();
    }   
	
	public GamersNetworkError ShowLeaderboard(GamersNetworkLeaderboard leaderboard)
	{
		// A null leaderboard opens the list of all leaderboards instead of a single one.
		if(leaderboard != null)
        {
            PlayGameServices.showLeaderboard(this._TrimSpaces(leaderboard.pgsID), GPGLeaderboardTimeScope.AllTime);
        }

        else
            PlayGameServices.showLeaderboards();
		return GamersNetworkError.Success;
	}

    public void DeInitialize()
    {
        // Only the first call after Initialize unregisters anything; repeated calls do nothing.
        if(this._callbacks != null)
        {
            this._UnregisterCallbackEvents();
            this._callbacks = null;
        }
    }
	
	/// <summary>
	/// Must be driven once per second by the owner, because both late sign-in detection and
	/// achievement loading happen only here.
	/// </summary>
	public void CalledEverySecond()
	{
		if(_lastLoggedInState == false)
        {
            if(IsPlayerAuthenticated() == true)
                this._OnUserLoggedIn(null);
        }
        
        // Polling stops after _maxLoadTries polls even if no metadata arrived, and no failure
        // callback is sent; the poll that succeeds also counts toward the limit.
        if(_loadTries < _maxLoadTries)
        {
            if(_loadAchievements == true)
            {
                List< GPGAchievementMetadata > achievementList =  PlayGameServices.getAllAchievementMetadata();
                
                // An empty list is taken as not ready yet and is retried on the next poll.
                if(achievementList.Count != 0)
                {
                    _LoadAchievementInfos(achievementList);
                    _loadAchievements = false;
                }
                
                Debug.Log("Load tries: " + _loadTries);
                _loadTries++;
            }
        }
	}
    
    public void Logout()
    {
        PlayGameServices.signOut();
        _lastLoggedInState = false;
        // Requires Initialize to have set _callbacks.
        this._callbacks.playerLoggedOut();
    }
}
