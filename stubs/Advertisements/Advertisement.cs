// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever ready until a test readies one with SetReady.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId) => ready.ContainsKey(placementId);

        // Stand-in only: the next Show of this placement reports result.
        public static void SetReady(string placementId, ShowResult result) => ready[placementId] = result;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = ready[placementId];
            ready.Remove(placementId);
            options.resultCallback?.Invoke(result);
        }
    }
}
