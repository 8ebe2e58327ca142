// Stand-in for Unity Ads (UnityEngine.Advertisements): no network. An ad is ready once the service
// is initialised; a shown ad lasts a moment of unscaled time, then ends with the result that the
// host chose (Finished unless told otherwise).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal const float adSeconds = 0.5f;
        internal static bool initialized;
        internal static ShowResult nextResult = ShowResult.Finished;
        static float endsAt;
        static ShowOptions showing;

        public static bool isShowing { get { return showing != null; } }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            showing = options;
            endsAt = Time.unscaledTime + adSeconds;
        }

        internal static void Step()
        {
            if (showing == null || Time.unscaledTime < endsAt - 1e-4f) return;
            ShowOptions ended = showing;
            showing = null;
            if (ended.resultCallback != null) ended.resultCallback(nextResult);
        }

        internal static void Reset()
        {
            initialized = false;
            showing = null;
            nextResult = ShowResult.Finished;
        }
    }
}
