// Stand-in for the Google Play Games plug-in: a sign-in stand-in. It signs the local player in
// (Social's localUser) and out, and ShowLeaderboardUI prints the scores Social holds for that board
// (every board when no id is given). BasicApi and BasicApi.SavedGame are only named in `using`.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() => Instance;
        public void Authenticate(Action<bool> callback, bool silent) => Social.localUser.Authenticate(callback);
        public void SignOut() => Social.SignOut();
        public void ShowLeaderboardUI(string leaderboardId)
        {
            foreach (var s in Social.scores)
                if (string.IsNullOrEmpty(leaderboardId) || s.Key == leaderboardId) Engine.Print($"[leaderboard] {s.Key}: {s.Value}");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Named only so that the scripts' `using` resolves.</summary>
    public enum SignInStatus { Success }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>Named only so that the scripts' `using` resolves.</summary>
    public enum SavedGameRequestStatus { Success }
}
