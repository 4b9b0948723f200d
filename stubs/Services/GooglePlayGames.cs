// Stands in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): sign-in
// succeeds for a local player, reported scores are kept per leaderboard id (the best one), the
// leaderboard UI prints them, loading scores returns them, sign-out signs out.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

    /// <summary>What LoadScores answers: the local player's score on the board, or null.</summary>
    public class LeaderboardScoreData
    {
        internal LeaderboardScoreData(IScore playerScore)
        {
            PlayerScore = playerScore;
        }

        public IScore PlayerScore { get; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class Score : IScore
        {
            public long value { get; set; }
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName => "Local Player";

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Log("signed in as " + userName);
                callback?.Invoke(true);
            }
        }

        public static bool DebugLogEnabled { get; set; }

        static PlayGamesPlatform instance;
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, Score> scores = new Dictionary<string, Score>();

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        public ILocalUser localUser => user;

        /// <summary>Keeps the best score per board; refused without sign-in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated || string.IsNullOrEmpty(board))
            {
                Log("report of " + score + " to '" + board + "' refused");
                callback?.Invoke(false);
                return;
            }
            if (!scores.TryGetValue(board, out Score kept))
                scores[board] = kept = new Score { value = score };
            // The higher value is always kept, even for a board where a lower score ranks better
            // in the real service.
            kept.value = Math.Max(kept.value, score);
            Log("score " + score + " reported to " + board);
            callback?.Invoke(true);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            // The start, row count, collection and time span are ignored here; the real plugin
            // uses them to pick which scores to load.
            Score kept = null;
            if (user.authenticated)
                scores.TryGetValue(leaderboardId, out kept);
            callback?.Invoke(new LeaderboardScoreData(kept));
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Play Games] Leaderboards:" + (scores.Count == 0 ? " no scores yet" : ""));
            foreach (KeyValuePair<string, Score> board in scores)
                Debug.Log("[Play Games]   " + board.Key + ": " + user.userName + " " + board.Value.value);
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("[Play Games] signed out");
        }

        static void Log(string message)
        {
            if (DebugLogEnabled)
                Debug.Log("[Play Games] " + message);
        }
    }
}
