// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): no game service
// here. Sign-in succeeds unless the host clears SignInSucceeds; the best score of each leaderboard
// and the progress of each achievement are kept; ShowLeaderboardUI prints the boards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        /// <summary>
        /// Setting this flag has no effect here, while in the plugin it turns on debug logging.
        /// </summary>
        public static bool DebugLogEnabled;
        /// <summary>Host-facing: whether sign-in succeeds.</summary>
        public static bool SignInSucceeds = true;

        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        readonly LocalUser user;

        PlayGamesPlatform() { user = new LocalUser(this); }

        internal static void ResetService() { Instance = new PlayGamesPlatform(); SignInSucceeds = true; }

        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public bool IsAuthenticated() => user.authenticated;

        public void Authenticate(ILocalUser who, Action<bool> callback)
        {
            // The who argument is ignored here, and the result is given at once inside the call.
            // In the plugin, sign-in finishes later through the callback.
            user.authenticated = SignInSucceeds;
            Host.Print("PlayGames: sign-in " + (SignInSucceeds ? "succeeded" : "failed"));
            callback(SignInSucceeds);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = IsAuthenticated();
            if (ok) Scores[board] = Scores.TryGetValue(board, out var best) ? Math.Max(best, score) : score;
            callback(ok);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            bool ok = IsAuthenticated();
            // Progress is stored as given here, even when it is lower than before.
            if (ok) Achievements[achievementId] = progress;
            callback(ok);
        }

        public void ShowLeaderboardUI(string board = null)
        {
            foreach (var entry in Scores.Where(s => board == null || s.Key == board))
                Host.Print($"Leaderboard {entry.Key}: {entry.Value}");
            if (!Scores.Any(s => board == null || s.Key == board)) Host.Print("Leaderboard " + (board ?? "(all)") + ": no scores");
        }

        class LocalUser : ILocalUser
        {
            readonly PlayGamesPlatform platform;
            public LocalUser(PlayGamesPlatform platform) { this.platform = platform; }
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) => platform.Authenticate(this, callback);
        }
    }
}
