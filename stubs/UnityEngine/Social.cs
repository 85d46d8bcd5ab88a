// Stands in for the engine's sign-in and leaderboard service (UnityEngine.Social, UnityEngine.SocialPlatforms): the
// local user is this machine's user; each user's best score per leaderboard is kept in memory; callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
        string userID { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string id { get { return Environment.UserName; } }
            public string userName { get { return Environment.UserName; } }
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }
        }

        static readonly LocalUser _localUser = new LocalUser();
        static readonly List<Score> _scores = new List<Score>();

        public static ILocalUser localUser { get { return _localUser; } }

        internal static void Forget() { _scores.Clear(); }

        // Keeps the user's best on that board; fails while the user is not signed in.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_localUser.authenticated) { callback(false); return; }
            var best = _scores.FirstOrDefault(s => s.leaderboardID == board && s.userID == _localUser.id);
            if (best == null) _scores.Add(new Score { leaderboardID = board, userID = _localUser.id, value = score });
            else if (score > best.value) best.value = score;
            callback(true);
        }

        // The board's scores, best first, ranked from 1.
        public static void LoadScores(string board, Action<IScore[]> callback)
        {
            var list = _scores.Where(s => s.leaderboardID == board).OrderByDescending(s => s.value).ToArray();
            for (int i = 0; i < list.Length; i++) list[i].rank = i + 1;
            callback(list);
        }
    }
}
