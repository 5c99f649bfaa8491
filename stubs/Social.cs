// Stand-in for the online sign-in services, which are not rebuilt: Unity's Social (the platform's
// default service), Google Play Games and Game Center. Sign-in succeeds unless a test's own call
// makes it fail; progress reports and achievement records are kept so a later look sees them.
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;

namespace UnityEngine
{
    public static class Social
    {
        internal static bool signInFails;
        public static readonly LocalUser localUser = new LocalUser();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        /// <summary>
        /// Unlike Unity's Social, which hands the report to the active platform and answers through
        /// the callback when that finishes, this stub only stores the percent and answers true at
        /// once.
        /// </summary>
        public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[achievements screen]");
            foreach (var p in progress) Console.WriteLine("  " + p.Key + ": " + p.Value + "%");
            foreach (var a in PlayGamesPlatform.Instance.achievements)
                Console.WriteLine("  " + a.Key + ": " + (a.Value.IsUnlocked ? "unlocked" : a.Value.CurrentSteps + " steps"));
        }

        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !signInFails;
                Console.WriteLine("[sign-in] " + (authenticated ? "signed in" : "failed"));
                callback(authenticated);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) =>
            Console.WriteLine("[game center] completion banner " + (value ? "on" : "off"));
    }
}

namespace GooglePlayGames
{
    public class Achievement
    {
        public bool IsUnlocked;
        public int CurrentSteps;
    }

    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public static void Activate() => Console.WriteLine("[play games] activated");

        public void SignOut()
        {
            Social.localUser.authenticated = false;
            Console.WriteLine("[sign-in] signed out");
        }

        public Achievement GetAchievement(string achievementId)
        {
            if (!achievements.ContainsKey(achievementId)) achievements[achievementId] = new Achievement();
            return achievements[achievementId];
        }
    }
}
