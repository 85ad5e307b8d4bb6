// Stand-in for the Google Play Games plugin, a sign-in service and a game's leaderboard server:
// the local player signs in at once, and each leaderboard keeps that player's best score.
// Host calls: ShownLeaderboard and ShownEntries hold the board that ShowLeaderboardUI showed last.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled;

        PlayGamesLocalUser user = new PlayGamesLocalUser();
        Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public string ShownLeaderboard;
        public List<string> ShownEntries = new List<string>();

        public static PlayGamesPlatform Instance => instance;

        public ILocalUser localUser => user;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            instance ??= new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!bestScores.TryGetValue(board, out var best) || score > best))
            {
                bestScores[board] = score;
            }
            callback(user.authenticated);
        }

        /// <summary>
        /// Shows the board: its entries are printed and kept.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            ShownLeaderboard = board;
            ShownEntries = new List<string>();
            if (bestScores.TryGetValue(board, out var best))
            {
                ShownEntries.Add("1. Local player - " + best);
            }
            Debug.Log("Leaderboard " + board + ": " + string.Join(", ", ShownEntries));
        }

        class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
