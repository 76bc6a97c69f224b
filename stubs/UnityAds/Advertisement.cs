// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here. A placement is
// ready while the host's Ready flag is set (by default), and Show finishes at once.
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
        /// <summary>Host-facing: whether every placement has an ad ready.</summary>
        public static bool Ready = true;

        public static bool IsReady(string placementId = null) => Ready;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Host.Print("UnityAds: shown " + (placementId ?? "default"));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
