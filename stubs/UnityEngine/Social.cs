// Stand-in of the Unity engine's Social API (not Unity) over a sign-in service that is not here: the local user
// never signs in, and nothing is reported.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        }

        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public static void ShowAchievementsUI() { }
    }
}
