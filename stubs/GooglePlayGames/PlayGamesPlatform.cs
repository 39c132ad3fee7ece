// Stand-in for Google Play Games: PlayGamesPlatform, the Social platform whose local user signs in and which keeps
// this player's best score per leaderboard and achievement progress, printing a leaderboard when it is shown.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly LocalUser user = new LocalUser();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        /// <summary>
        /// The configuration is dropped here, while the real client takes its settings from it.
        /// </summary>
        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                }
                return instance;
            }
        }

        // A new client with this configuration: nobody signed in, nothing reported yet.
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                long best;
                if (!bestScores.TryGetValue(board, out best) || score > best)
                {
                    bestScores[board] = score;
                }
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                double known;
                if (!achievements.TryGetValue(achievementID, out known) || progress > known)
                {
                    achievements[achievementID] = progress;
                }
            }
            if (callback != null)
            {
                callback(ok);
            }
        }

        /// <summary>
        /// Each board with a score becomes a printed line, while the real call opens the Play Games
        /// leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            if (!user.authenticated)
            {
                return;
            }
            if (bestScores.Count == 0)
            {
                Host.Out.WriteLine("leaderboards: none");
            }
            foreach (string board in bestScores.Keys)
            {
                PrintBoard(board);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (user.authenticated)
            {
                PrintBoard(leaderboardId);
            }
        }

        // This player is the only one on the board.
        private void PrintBoard(string board)
        {
            long score;
            if (bestScores.TryGetValue(board, out score))
            {
                Host.Out.WriteLine("leaderboard " + board + ": " + user.userName + " " + score);
            }
            else
            {
                Host.Out.WriteLine("leaderboard " + board + ": no scores");
            }
        }

        private class LocalUser : ILocalUser
        {
            /// <summary>
            /// The name and id are fixed, while the real ones come from the signed-in player's
            /// account.
            /// </summary>
            public string userName
            {
                get { return "Local Player"; }
            }

            public string id
            {
                get { return "player-1"; }
            }

            public bool authenticated { get; private set; }

            public bool underage
            {
                get { return false; }
            }

            /// <summary>
            /// Sign-in succeeds at once with no prompt, while the real one can fail and then passes
            /// false.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                if (!authenticated)
                {
                    authenticated = true;
                    Host.Out.WriteLine("Play Games signed in");
                }
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
