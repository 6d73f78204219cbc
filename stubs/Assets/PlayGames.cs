// Stand-in for the Google Play Games sign-in service: a local platform that becomes Social.Active on
// Activate(). Signing in always succeeds; achievement progress and scores are printed and accepted
// (callback true) only while signed in.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("PlayGames: signed in");
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        /// <summary>The platform (made on first use, signed out).</summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the platform Social.Active. A fresh, signed-out platform is made when it is not
        /// the active one (e.g. after the stand-in engine's reset).
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null || Social.Active != instance)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("PlayGames: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            Debug.Log("PlayGames: achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture)
                + (ok ? "" : " refused (signed out)"));
            if (callback != null)
            {
                callback(ok);
            }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            Debug.Log("PlayGames: score " + score + " to " + board + (ok ? "" : " refused (signed out)"));
            if (callback != null)
            {
                callback(ok);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGames: achievements screen" + (user.authenticated ? "" : " (signed out)"));
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("PlayGames: leaderboard screen" + (user.authenticated ? "" : " (signed out)"));
        }
    }
}
