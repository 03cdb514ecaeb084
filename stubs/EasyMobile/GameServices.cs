// Stand-in for EasyMobile's game services (EasyMobile.GameServices): a sign-in service is not
// rebuilt, so Init signs in a local user (id "local_user") on a later frame and raises
// UserLoginSucceeded. The leaderboard and achievement pages and each report print one
// "[gameservices] ..." line; no score is kept, and an unlock succeeds on a later frame.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class GameServices
    {
        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        static bool initialized;
        static readonly LocalPlayer localUser = new LocalPlayer();

        public static ILocalUser LocalUser
        {
            get { return localUser; }
        }

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static void Init()
        {
            Engine.Schedule(() =>
            {
                if (initialized)
                {
                    return;
                }
                initialized = true;
                Console.WriteLine("[gameservices] signed in " + localUser.id);
                UserLoginSucceeded?.Invoke();
            });
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[gameservices] leaderboards");
        }

        public static void ShowLeaderboardUI(string leaderboardName)
        {
            Console.WriteLine("[gameservices] leaderboard " + leaderboardName);
        }

        public static void ShowLeaderboardUI(string leaderboardName, TimeScope timeScope)
        {
            Console.WriteLine("[gameservices] leaderboard " + leaderboardName + " " + timeScope);
        }

        public static void ReportScore(long score, string leaderboardName)
        {
            Console.WriteLine("[gameservices] score " + leaderboardName + " " + score);
        }

        // Answers on a later frame that the user has no score on the leaderboard.
        public static void LoadLocalUserScore(string leaderboardName, Action<string, IScore> callback)
        {
            Engine.Schedule(() => callback(leaderboardName, null));
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[gameservices] achievements");
        }

        public static void RevealAchievement(string achievementName)
        {
            Console.WriteLine("[gameservices] reveal " + achievementName);
        }

        public static void UnlockAchievement(string achievementName, Action<bool> callback)
        {
            Console.WriteLine("[gameservices] unlock " + achievementName);
            Engine.Schedule(() => callback?.Invoke(true));
        }

        public static void ReportAchievementProgress(string achievementName, double progress)
        {
            Console.WriteLine("[gameservices] progress " + achievementName + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        class LocalPlayer : ILocalUser
        {
            public string id
            {
                get { return "local_user"; }
            }
        }
    }
}
