// Stand-in for the game-services plug-in and its online service, which are not rebuilt. It keeps in
// memory what it is sent (scores per leaderboard, achievement progress) and answers each request
// from that, for the player that the host sets as signed in on the device. Overlays are only logged.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeaderboardScope
{
    GlobalAllTime
}

public class AGSScore
{
    public string playerAlias;
    public int rank;
    public string scoreString;
    public long scoreValue;
}

public class AGSLeaderboard
{
    public string name;
    public string displayText;
    public string id;
    public string scoreFormat;
    public List<AGSScore> scores;
}

public class AGSAchievement
{
    public string id;
    public string title;
    public string decription;
    public int pointValue;
    public int position;
    public bool isHidden;
    public bool isUnlocked;
    public float progress;
    public DateTime dateUnlocked;
}

public static class AGSClient
{
    public const string NOT_READY = "service is not ready";

    /// <summary>
    /// The player signed in on the device; with no id, the service never becomes ready.
    /// </summary>
    public static string SignedInPlayerId;
    public static string SignedInPlayerAlias;

    private static bool _ready;

    public static event Action ServiceReadyEvent;
    public static event Action<string> ServiceNotReadyEvent;

    /// <summary>
    /// The three flags are ignored in this stub: readiness depends only on SignedInPlayerId. The
    /// ready or not-ready event also fires at once, inside Init, while the real client raises it
    /// later, once its service answers.
    /// </summary>
    public static void Init(bool useService, bool achievements, bool leaderboards)
    {
        _ready = SignedInPlayerId != null;
        if (_ready && ServiceReadyEvent != null)
        {
            ServiceReadyEvent();
        }
        else if (!_ready && ServiceNotReadyEvent != null)
        {
            ServiceNotReadyEvent("no player is signed in on this device");
        }
    }

    public static bool IsServiceReady()
    {
        return _ready;
    }
}

public static class AGSLeaderboardsClient
{
    private static readonly Dictionary<string, Dictionary<string, AGSScore>> _boards = new Dictionary<string, Dictionary<string, AGSScore>>();

    public static event Action<List<AGSLeaderboard>> RequestLeaderboardsSucceededEvent;
    public static event Action<string> RequestLeaderboardsFailedEvent;
    public static event Action<string, int, long> RequestLocalPlayerScoreSucceededEvent;
    public static event Action<string, string> RequestLocalPlayerScoreFailedEvent;
    public static event Action<string> SubmitScoreSucceededEvent;
    public static event Action<string, string> SubmitScoreFailedEvent;

    public static void ShowLeaderboardsOverlay()
    {
        Debug.Log("[services] leaderboards overlay shown");
    }

    /// <summary>
    /// Keeps the player's best score on the board.
    /// </summary>
    public static void SubmitScore(string leaderboardId, long score)
    {
        if (!AGSClient.IsServiceReady())
        {
            if (SubmitScoreFailedEvent != null)
            {
                SubmitScoreFailedEvent(leaderboardId, AGSClient.NOT_READY);
            }
            return;
        }

        Dictionary<string, AGSScore> board;
        if (!_boards.TryGetValue(leaderboardId, out board))
        {
            board = new Dictionary<string, AGSScore>();
            _boards[leaderboardId] = board;
        }
        AGSScore best;
        if (!board.TryGetValue(AGSClient.SignedInPlayerId, out best) || score > best.scoreValue)
        {
            board[AGSClient.SignedInPlayerId] = new AGSScore { playerAlias = AGSClient.SignedInPlayerAlias, scoreValue = score, scoreString = score.ToString() };
        }
        if (SubmitScoreSucceededEvent != null)
        {
            SubmitScoreSucceededEvent(leaderboardId);
        }
    }

    /// <summary>
    /// The scope is ignored in this stub, and each call answers at once through its event, while
    /// the real client sends the request and raises the event when the reply comes.
    /// </summary>
    public static void RequestLocalPlayerScore(string leaderboardId, LeaderboardScope scope)
    {
        AGSLeaderboard board = AGSClient.IsServiceReady() ? Board(leaderboardId) : null;
        AGSScore mine = null;
        if (board != null)
        {
            _boards[leaderboardId].TryGetValue(AGSClient.SignedInPlayerId, out mine);
        }
        if (mine != null && RequestLocalPlayerScoreSucceededEvent != null)
        {
            RequestLocalPlayerScoreSucceededEvent(leaderboardId, mine.rank, mine.scoreValue);
        }
        else if (mine == null && RequestLocalPlayerScoreFailedEvent != null)
        {
            RequestLocalPlayerScoreFailedEvent(leaderboardId, AGSClient.IsServiceReady() ? "no score on this leaderboard" : AGSClient.NOT_READY);
        }
    }

    public static void RequestLeaderboards()
    {
        if (!AGSClient.IsServiceReady())
        {
            if (RequestLeaderboardsFailedEvent != null)
            {
                RequestLeaderboardsFailedEvent(AGSClient.NOT_READY);
            }
            return;
        }

        List<AGSLeaderboard> boards = new List<AGSLeaderboard>();
        foreach (string id in _boards.Keys)
        {
            boards.Add(Board(id));
        }
        if (RequestLeaderboardsSucceededEvent != null)
        {
            RequestLeaderboardsSucceededEvent(boards);
        }
    }

    /// <summary>
    /// The board's scores from the highest down, ranked from 1.
    /// </summary>
    private static AGSLeaderboard Board(string id)
    {
        Dictionary<string, AGSScore> board;
        if (!_boards.TryGetValue(id, out board))
        {
            return null;
        }
        List<AGSScore> scores = new List<AGSScore>(board.Values);
        scores.Sort((a, b) => b.scoreValue.CompareTo(a.scoreValue));
        for (int i = 0; i < scores.Count; i++)
        {
            scores[i].rank = i + 1;
        }
        return new AGSLeaderboard { id = id, name = id, displayText = id, scoreFormat = "NUMERIC", scores = scores };
    }
}

public static class AGSAchievementsClient
{
    private static readonly List<AGSAchievement> _achievements = new List<AGSAchievement>();

    public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
    public static event Action<string> RequestAchievementsFailedEvent;
    public static event Action<string> UpdateAchievementSucceededEvent;
    public static event Action<string, string> UpdateAchievementFailedEvent;

    public static void ShowAchievementsOverlay()
    {
        Debug.Log("[services] achievements overlay shown");
    }

    /// <summary>
    /// Keeps the highest progress sent, in percent; 100 unlocks the achievement.
    /// </summary>
    public static void UpdateAchievementProgress(string achievementId, float progress)
    {
        if (!AGSClient.IsServiceReady())
        {
            if (UpdateAchievementFailedEvent != null)
            {
                UpdateAchievementFailedEvent(achievementId, AGSClient.NOT_READY);
            }
            return;
        }

        AGSAchievement achievement = _achievements.Find(a => a.id == achievementId);
        if (achievement == null)
        {
            achievement = new AGSAchievement { id = achievementId, title = achievementId, decription = "", position = _achievements.Count };
            _achievements.Add(achievement);
        }
        achievement.progress = Mathf.Max(achievement.progress, progress);
        if (!achievement.isUnlocked && achievement.progress >= 100f)
        {
            achievement.isUnlocked = true;
            achievement.dateUnlocked = DateTime.Now;
        }
        if (UpdateAchievementSucceededEvent != null)
        {
            UpdateAchievementSucceededEvent(achievementId);
        }
    }

    public static void RequestAchievements()
    {
        if (!AGSClient.IsServiceReady())
        {
            if (RequestAchievementsFailedEvent != null)
            {
                RequestAchievementsFailedEvent(AGSClient.NOT_READY);
            }
        }
        else if (RequestAchievementsSucceededEvent != null)
        {
            RequestAchievementsSucceededEvent(new List<AGSAchievement>(_achievements));
        }
    }
}

public static class AGSProfilesClient
{
    public static event Action<AGSProfile> PlayerAliasReceivedEvent;
    public static event Action<string> PlayerAliasFailedEvent;

    public static void RequestLocalPlayerProfile()
    {
        if (!AGSClient.IsServiceReady())
        {
            if (PlayerAliasFailedEvent != null)
            {
                PlayerAliasFailedEvent(AGSClient.NOT_READY);
            }
            return;
        }

        Hashtable profile = new Hashtable();
        profile["alias"] = AGSClient.SignedInPlayerAlias;
        profile["playerId"] = AGSClient.SignedInPlayerId;
        if (PlayerAliasReceivedEvent != null)
        {
            PlayerAliasReceivedEvent(AGSProfile.fromHashtable(profile));
        }
    }
}

public class AGSSyncableStringList
{
    protected readonly AndroidJavaObject javaObject;

    public AGSSyncableStringList(AndroidJavaObject javaObject)
    {
        this.javaObject = javaObject;
    }
}
