// Stand-in for Unity's Social API and the Google Play Games plug-in: a local player signs in, the best
// score is kept per leaderboard in memory, and the board is printed instead of shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static void Activate() => Social.Active = Instance;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        /// <summary>Keeps the best score per leaderboard; fails for an empty id.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = !string.IsNullOrEmpty(board);
            if (ok) best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(ok);
        }

        public void ShowLeaderboardUI(string board) => Console.WriteLine($"Leaderboard {board}: local player {best[board]}");
        public void SignOut() => authenticated = false;
    }
}
