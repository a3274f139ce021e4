// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched or shown. Once
// initialized a placement is ready, and Show reports that the ad played to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool debugMode { get; set; }
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions showOptions) =>
            showOptions.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed);
        internal static void Reset() => initialized = debugMode = false;
    }
}
