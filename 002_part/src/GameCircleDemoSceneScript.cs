using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test scene driven by OnGUI buttons. It keeps no state of its own, and every service result goes
/// only to the log.
/// </summary>
public class GameCircleDemoSceneScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Only the readiness events are subscribed here. The result events are added later, in
		// serviceReadyHandler, once the service reports it is ready.
		RegisterActions();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy()
	{
		// The AGS events are static, so handlers left attached would still be invoked on this
		// destroyed component.
		UnRegisterActions();
	}

	void RegisterActions()
	{
		AGSClient.ServiceReadyEvent += serviceReadyHandler;
		AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
	}

	void UnRegisterActions()
	{
		// Removing a handler that was never added does nothing, so this teardown holds whether or
		// not the service ever became ready.
		AGSClient.ServiceReadyEvent -= serviceReadyHandler;
		AGSClient.ServiceNotReadyEvent -= serviceNotReadyHandler;
		
		AGSLeaderboardsClient.RequestLeaderboardsFailedEvent -= requestLeaderboardsFailedHandler;
		AGSLeaderboardsClient.RequestLeaderboardsSucceededEvent -= requestLeaderboardsSucceededHandler;
		AGSLeaderboardsClient.RequestLocalPlayerScoreFailedEvent -= requestLocalPlayerScoreFailedHandler;
		AGSLeaderboardsClient.RequestLocalPlayerScoreSucceededEvent -= requestLocalPlayerScoreSucceededHandler;
		AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailedHandler;
		AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceededHandler;

		AGSAchievementsClient.RequestAchievementsFailedEvent -= requestAchievementsFailedHandler;
		AGSAchievementsClient.RequestAchievementsSucceededEvent -= requestAchievementsSucceededHandler;
		AGSAchievementsClient.UpdateAchievementFailedEvent -= updateAchievementFailedHandler;
		AGSAchievementsClient.UpdateAchievementSucceededEvent -= updateAchievementSucceededHandler;

		AGSProfilesClient.PlayerAliasFailedEvent -= playerAliasFailedHandler;
		AGSProfilesClient.PlayerAliasReceivedEvent -= playerAliasReceivedHandler;
	}

	void GameCircleInit()
	{
		// The three flags are passed by position to AGSClient.Init, so their order must match its
		// parameters.
		var useGameCircle = true;
		var enableAchievements = true;
		var enableLeaderboards = false;
		//c# API to initialize the game circle
		AGSClient.Init(useGameCircle, enableAchievements, enableLeaderboards);
	}

	/// <summary>
	/// Services not ready handler.
	/// Initialization of service will throw some error in case of amazon card not present , amazon identity is not set as primary , amazon application is not present , etc.
	/// </summary>
	/// <param name="error">Error.</param>
	void serviceNotReadyHandler(string error)
	{
		Debug.Log ("## Service is not ready");
	}

	/// <summary>
	/// Services the ready handler.
	/// </summary>
	private void serviceReadyHandler()
	{
		Debug.Log ("## Service is ready ");

		// Each call adds the handlers again. If the ready event is raised more than once, every
		// result is logged once per subscription.
		AGSLeaderboardsClient.RequestLeaderboardsFailedEvent += requestLeaderboardsFailedHandler;
		AGSLeaderboardsClient.RequestLeaderboardsSucceededEvent += requestLeaderboardsSucceededHandler;
		AGSLeaderboardsClient.RequestLocalPlayerScoreFailedEvent += requestLocalPlayerScoreFailedHandler;
		AGSLeaderboardsClient.RequestLocalPlayerScoreSucceededEvent += requestLocalPlayerScoreSucceededHandler;
		AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailedHandler;
		AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceededHandler;

		AGSAchievementsClient.RequestAchievementsFailedEvent += requestAchievementsFailedHandler;
		AGSAchievementsClient.RequestAchievementsSucceededEvent += requestAchievementsSucceededHandler;
		AGSAchievementsClient.UpdateAchievementFailedEvent += updateAchievementFailedHandler;
		AGSAchievementsClient.UpdateAchievementSucceededEvent += updateAchievementSucceededHandler;

		AGSProfilesClient.PlayerAliasFailedEvent += playerAliasFailedHandler;
		AGSProfilesClient.PlayerAliasReceivedEvent += playerAliasReceivedHandler;
	}

	//Leaderboards
	/// <summary>
	/// Requests the leaderboards failed.
	/// Callback in case of any errors in requesting leaderboards
	/// </summary>
	/// <param name="error">Error.</param>
	void requestLeaderboardsFailedHandler(string error)
	{
		Debug.Log ("## Request leaderboards failed : " + error);
	}

	/// <summary>
	/// Requests the leaderboards succeeded handler.
	/// Callback in case of leaderboard data ready to consume
	/// </summary>
	/// <param name="leaderboards">Leaderboards.</param>
	void requestLeaderboardsSucceededHandler(List<AGSLeaderboard> leaderboards)
	{
		// Each board's four fields are logged first, followed by a four-line group for each score
		// in that board.
		foreach(AGSLeaderboard board in leaderboards)
		{
			Debug.Log ("## Leaderboard name : " + board.name);
			Debug.Log ("## Leaderboard display text : " + board.displayText);
			Debug.Log ("## Leaderboard id : " + board.id);
			Debug.Log ("## Leaderboard score format : " + board.scoreFormat);

			foreach(AGSScore score in board.scores)
			{
				Debug.Log ("## Leaderboard player alias : " + score.playerAlias);
				Debug.Log ("## Leaderboard player rank : " + score.rank);
				Debug.Log ("## Leaderboard player score string: " + score.scoreString);
				Debug.Log ("## Leaderboard player score value : " + score.scoreValue);
			}
		}
	}

	/// <summary>
	/// Requests the local player score failed handler.
	/// Callback in case of any errors in tring to get player score
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="error">Error.</param>
	void requestLocalPlayerScoreFailedHandler(string leaderboardId, string error)
	{
		Debug.Log ("## Request Local Player Score Failed : leaderboard id:" + leaderboardId + " : error:" + error);
	}

	/// <summary>
	/// Requests the local player score succeeded handler.
	/// Callback in case local player score is ready to consume
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="rank">Rank.</param>
	/// <param name="score">Score.</param>
	void requestLocalPlayerScoreSucceededHandler(string leaderboardId, int rank, long score)
	{
		Debug.Log ("## Request Local Player Score Succeeded : leaderboard id:" + leaderboardId + " : rank:" + rank + " : score:" + score);
	}

	/// <summary>
	/// Submits the score failed handler.
	/// Callback in case of error during score submission
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	/// <param name="error">Error.</param>
	void submitScoreFailedHandler(string leaderboardId, string error)
	{
		Debug.Log ("## Submit Score Failed : leaderboard id:" + leaderboardId + " : error:" + error);
	}

	/// <summary>
	/// Submits the score succeeded handler.
	/// Callback in case score is succesfully submitted
	/// </summary>
	/// <param name="leaderboardId">Leaderboard identifier.</param>
	void submitScoreSucceededHandler(string leaderboardId)
	{
		Debug.Log ("## Submit Score Succeeded : leaderboard id:" + leaderboardId);

	}

	//achievements
	/// <summary>
	/// Requests the achievements failed handler.
	/// Callback in case of any errors while trying to get achievemnt data
	/// </summary>
	/// <param name="error">Error.</param>
	void requestAchievementsFailedHandler(string error)
	{
		Debug.Log ("## Request achievements failed : " + error);
	}

	/// <summary>
	/// Requests the achievements succeeded handler.
	/// Callback in case achievement data ready to consume
	/// </summary>
	/// <param name="achievements">Achievements.</param>
	void requestAchievementsSucceededHandler(List<AGSAchievement> achievements)
	{
		foreach(AGSAchievement achievement in achievements)
		{
			Debug.Log("## Achievement date unlocked : " + achievement.dateUnlocked);
			Debug.Log("## Achievement description : " + achievement.decription);
			Debug.Log("## Achievement id : " + achievement.id);
			Debug.Log("## Achievement is hidden : " + achievement.isHidden);
			Debug.Log("## Achievement is unlocked : " + achievement.isUnlocked);
			Debug.Log("## Achievement point value : " + achievement.pointValue);
			Debug.Log("## Achievement position : " + achievement.position);
			Debug.Log("## Achievement progress : " + achievement.progress);
			Debug.Log("## Achievement title : " + achievement.title);
		}
	}

	/// <summary>
	/// Updates the achievement failed handler.
	/// Callback in case of any errors in achievement submission of achievement
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	/// <param name="error">Error.</param>
	void updateAchievementFailedHandler(string achievementId, string error)
	{
		Debug.Log("## Update achievements failed : achievementid: " + achievementId + " : error: " + error);
	}

	/// <summary>
	/// Updates the achievement succeeded handler.
	/// Callback for successful submission of achievement
	/// </summary>
	/// <param name="achievementId">Achievement identifier.</param>
	void updateAchievementSucceededHandler(string achievementId)
	{
		Debug.Log ("## Update achievements succeeded : achievementid: " + achievementId);
	}

	//player profile
	/// <summary>
	/// Players the alias failed handler.
	/// Callback in case of error while trying to get player profile data
	/// </summary>
	/// <param name="error">Error.</param>
	void playerAliasFailedHandler(string error)
	{
		Debug.Log("## Player alias failed : " + error);
	}

	/// <summary>
	/// Players the alias received handler.
	/// Callback in case player profile data ready to consume
	/// </summary>
	/// <param name="playerProfile">Player profile.</param>
	void playerAliasReceivedHandler(AGSProfile playerProfile)
	{
		Debug.Log ("## Player alias : " + playerProfile.alias);
		Debug.Log ("## Player id : " + playerProfile.playerId);
	}

	////!!!!! ========== UI to test leaderboards and achievements api.

	void OnGUI()
	{
		GUILayout.BeginVertical();
		// These buttons take absolute Rects, so the surrounding vertical layout group does not
		// position them.
		if(GUI.Button(new Rect(30, 10, 200, 60), "Initialize"))
		{
			GameCircleInit();
		}

		// The leaderboard buttons call the client without the IsServiceReady check that the
		// achievement and profile buttons use.
		if(GUI.Button(new Rect(30, 80, 200, 60), "Show leaderboard"))
		{
			AGSLeaderboardsClient.ShowLeaderboardsOverlay();
		}

		if(GUI.Button(new Rect(30, 150, 200, 60), "Request leaderboards"))
		{
			AGSLeaderboardsClient.RequestLeaderboards();
		}

		if(GUI.Button(new Rect(30, 220, 200, 60), "Request local player score"))
		{
			// Uses the same leaderboard id as the submit button, so a score submitted there can be
			// read back here.
			AGSLeaderboardsClient.RequestLocalPlayerScore("Test_Leaderboard_1", LeaderboardScope.GlobalAllTime);
		}

		if(GUI.Button(new Rect(30, 290, 200, 70), "Submit score to leaderboard"))
		{
			// Passes 345 as a long, the same type requestLocalPlayerScoreSucceededHandler receives
			// its score in.
			AGSLeaderboardsClient.SubmitScore("Test_Leaderboard_1", System.Convert.ToInt64(345));
		}

		if(GUI.Button(new Rect(30, 370, 200, 60), "Show achievements"))
		{
			// Readiness is logged before the check, so a press that makes no call still leaves a
			// line explaining why.
			Debug.Log ("### client is ready : " + AGSClient.IsServiceReady());
			if(AGSClient.IsServiceReady())
			{
				AGSAchievementsClient.ShowAchievementsOverlay();
			}
		}

		if(GUI.Button(new Rect(30, 430, 200, 60), "Request achievements"))
		{
			Debug.Log ("### client is ready : " + AGSClient.IsServiceReady());
			if(AGSClient.IsServiceReady())
			{
				AGSAchievementsClient.RequestAchievements();
			}
		}

		if(GUI.Button(new Rect(30, 500, 200, 60), "Update achievement progress"))
		{
			Debug.Log ("### client is ready : " + AGSClient.IsServiceReady());
			if(AGSClient.IsServiceReady())
			{
				AGSAchievementsClient.UpdateAchievementProgress("Test_Achievemnet_1", 10.89f);
			}
		}

		if(GUI.Button(new Rect(30, 570, 200, 60), "Get player profile"))
		{
			Debug.Log ("### client is ready : " + AGSClient.IsServiceReady());
			if(AGSClient.IsServiceReady())
			{
				AGSProfilesClient.RequestLocalPlayerProfile();
			}
		}

		GUILayout.EndVertical();
	}
}
