// Stand-in for the Heyzap ads SDK (HeyzapAds, HZVideoAd, HZIncentivizedAd). No ad network is
// reachable here: Fetch makes an ad available at once, Show "plays" it at once and reports it
// watched to the end ("show", then "incentivized_result_complete" for rewarded ads, then "hide").
// Only what src/ calls.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: Start (options " + options + ")");
        }
    }

    /// <summary>Interstitial video ads.</summary>
    public static class HZVideoAd
    {
        public const string DefaultTag = "default";

        private static bool available;

        public static void Fetch()
        {
            Fetch(DefaultTag);
        }

        public static void Fetch(string tag)
        {
            available = true;
        }

        public static bool IsAvailable()
        {
            return IsAvailable(DefaultTag);
        }

        public static bool IsAvailable(string tag)
        {
            return available;
        }

        public static void Show()
        {
            Show(DefaultTag);
        }

        /// <summary>Shows the fetched ad: it is used up, so a new Fetch is needed for the next.</summary>
        public static void Show(string tag)
        {
            if (!available)
            {
                Debug.Log("Heyzap: video ad show failed (none fetched)");
                return;
            }
            available = false;
            Debug.Log("Heyzap: video ad shown and closed");
        }
    }

    /// <summary>Rewarded (incentivized) video ads.</summary>
    public static class HZIncentivizedAd
    {
        /// <summary>Receives the ad's state changes: (state, tag).</summary>
        public delegate void AdDisplayListener(string state, string tag);

        public const string DefaultTag = "default";

        private static bool available;
        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            Fetch(DefaultTag);
        }

        /// <summary>Makes an ad available at once; reports "available" when it was not yet.</summary>
        public static void Fetch(string tag)
        {
            if (available)
                return;
            available = true;
            Notify("available", tag);
        }

        public static bool IsAvailable()
        {
            return IsAvailable(DefaultTag);
        }

        public static bool IsAvailable(string tag)
        {
            return available;
        }

        public static void Show()
        {
            Show(DefaultTag);
        }

        /// <summary>
        /// Without a fetched ad reports "failed". Otherwise uses the ad up and reports, in order,
        /// "show", "incentivized_result_complete" (watched to the end) and "hide".
        /// </summary>
        public static void Show(string tag)
        {
            if (!available)
            {
                Debug.Log("Heyzap: incentivized ad show failed (none fetched)");
                Notify("failed", tag);
                return;
            }
            available = false;
            Debug.Log("Heyzap: incentivized ad shown, watched to the end");
            Notify("show", tag);
            Notify("incentivized_result_complete", tag);
            Notify("hide", tag);
        }

        private static void Notify(string state, string tag)
        {
            AdDisplayListener l = listener;
            if (l != null)
                l(state, tag);
        }
    }
}
