// Stand-in for Unity's Social API and its local user (UnityEngine.SocialPlatforms): signing in
// signs the local player in at once; ReportScore keeps the score reported for each board and
// prints it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        Texture2D image { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            internal bool signedIn;
            public bool authenticated => signedIn;
            public string userName => signedIn ? "Player" : "";
            public Texture2D image => signedIn ? new Texture2D("PlayerPicture") : null;
            /// <summary>
            /// Sign-in here never waits or fails, and the callback gets true at once. On a real
            /// platform, Unity's authentication is asynchronous and can fail.
            /// </summary>
            public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }
        }

        static LocalUser user = new LocalUser();
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static ILocalUser localUser => user;
        internal static void SignOut() => user.signedIn = false;
        internal static void Reset() { user = new LocalUser(); scores.Clear(); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Engine.Print($"[leaderboard] reported {score} to {board}");
            callback(true);
        }
    }
}
