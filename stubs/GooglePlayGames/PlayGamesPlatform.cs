// Stand-in for the Google Play Games plugin. Nobody is signed in for real: Authenticate succeeds
// unless a test sets authenticateSucceeds to false, and scores are kept here, best per
// leaderboard, and written to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled { get; set; }
        public static bool authenticateSucceeds { get; set; } = true;
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public IReadOnlyDictionary<string, long> scores => best;
        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        internal static void Reset()
        {
            Instance = new PlayGamesPlatform();
            authenticateSucceeds = true;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = authenticateSucceeds;
            callback(authenticated);
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("Play Games: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                best[board] = Math.Max(score, best.TryGetValue(board, out long old) ? old : 0);
                Console.WriteLine("Play Games: score " + score + " reported to " + board + " (best " + best[board] + ")");
            }
            callback(authenticated);
        }

        public void ShowLeaderboardUI() => Console.WriteLine("Play Games leaderboards: " +
            string.Join(", ", best.Select(p => p.Key + " " + p.Value)));

        public void ShowLeaderboardUI(string board) => Console.WriteLine("Play Games leaderboard " + board + ": " +
            (best.TryGetValue(board, out long score) ? score.ToString() : "no score"));
    }
}
