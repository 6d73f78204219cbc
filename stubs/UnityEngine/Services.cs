// Part of the stand-in for the Unity engine: Analytics, Advertisements, Social, WWW (no network).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    // Prints "Analytics: name {k=v, ...}"; Events keeps those lines (cleared by Engine.Reset).
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var b = new StringBuilder("Analytics: ").Append(customEventName).Append(" {");
            if (eventData != null)
            {
                bool first = true;
                foreach (var kv in eventData)
                {
                    if (!first) b.Append(", ");
                    first = false;
                    b.Append(kv.Key).Append('=').Append(kv.Value == null ? "null" : Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                }
            }
            string line = b.Append('}').ToString();
            Events.Add(line);
            Console.WriteLine(line);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // Ready once initialised; a shown ad ends at the end of the frame with NextResult (Failed if not initialised).
    public static class Advertisement
    {
        public static ShowResult NextResult = ShowResult.Finished;
        public static bool isInitialized { get; private set; }
        static readonly List<KeyValuePair<Action<ShowResult>, ShowResult>> pending = new List<KeyValuePair<Action<ShowResult>, ShowResult>>();

        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady() { return isInitialized; }
        /// <summary>
        /// Initialize ignores the game id, and IsReady ignores the placement, so every placement is
        /// ready once Initialize has run; Unity reports each placement's own readiness.
        /// </summary>
        public static bool IsReady(string placementId) { return isInitialized; }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult r = isInitialized ? NextResult : ShowResult.Failed;
            Debug.Log("Advertisement: show " + (placementId ?? "video") + " -> " + r);
            pending.Add(new KeyValuePair<Action<ShowResult>, ShowResult>(showOptions == null ? null : showOptions.resultCallback, r));
        }

        internal static void EndOfFrame()
        {
            if (pending.Count == 0) return;
            var now = pending.ToArray();
            pending.Clear();
            foreach (var kv in now)
            {
                if (kv.Key == null) continue;
                try { kv.Key(kv.Value); } catch (Exception e) { Engine.Report(e); }
            }
        }

        internal static void Reset() { NextResult = ShowResult.Finished; isInitialized = false; pending.Clear(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    // Social API: every call goes to Social.Active (none until a platform such as Play Games activates itself).
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        /// <summary>
        /// With Active null, this call and every one below throw NullReferenceException; Unity
        /// supplies a default platform.
        /// </summary>
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        internal static void Reset() { Active = null; }
    }

    // Only so a download script compiles: there is no network; the request is done at once with empty text.
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { }
        public string text { get { return ""; } }
        public override bool keepWaiting { get { return false; } }
    }
}
