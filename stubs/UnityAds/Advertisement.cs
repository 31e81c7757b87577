// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialised while the
// device is online; a shown ad writes its lines and answers ShowResult.Finished on a later frame.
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
        internal static bool s_Initialized;

        /// <summary>For tests: whether this network has an ad to give.</summary>
        public static bool Fill = true;

        public static void Initialize(string gameId, bool testMode)
        {
            Host.NextFrame(() => s_Initialized = true);
        }

        public static bool IsReady(string placementId)
        {
            return s_Initialized && Fill && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Host.NextFrame(() =>
            {
                Host.Print("[UnityAds] " + placementId + " started");
                Host.Print("[UnityAds] " + placementId + " finished");
                showOptions.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }
}
