using System;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// The game's entry to ads, through HeyzapManagerV2; without it no ad is shown.
    /// </summary>
    public static class AdsHandler
    {
        public class ShowAdResult
        {
            public bool adWasShown;
        }

        /// <summary>
        /// Set by the screens after a rewarded video; they leave the banner alone for a while then.
        /// </summary>
        public static bool shownRewarded;

        public static void TryToShowBanner(bool canShowLog)
        {
            HeyzapManagerV2 ads = Manager.Get<HeyzapManagerV2>();
            bool shown = ads != null && ads.ShowBanner();
            Log(canShowLog, shown, "banner");
        }

        public static void HideBanner()
        {
            HeyzapManagerV2 ads = Manager.Get<HeyzapManagerV2>();
            if (ads != null)
            {
                ads.HideBanner();
            }
        }

        /// <summary>
        /// An interstitial video for the given context; HeyzapManagerV2 decides whether one plays
        /// now.
        /// </summary>
        public static ShowAdResult TryToShowVideo(string context, bool canShowLog)
        {
            HeyzapManagerV2 ads = Manager.Get<HeyzapManagerV2>();
            ShowAdResult result = new ShowAdResult { adWasShown = ads != null && ads.ShowInterstitial() };
            Log(canShowLog, result.adWasShown, "video " + context);
            return result;
        }

        /// <summary>
        /// onFinished gets true when the video was watched to the end; it is not called when no
        /// video could be shown.
        /// </summary>
        public static ShowAdResult TryToShowRewardedVideo(Action<bool> onFinished)
        {
            HeyzapManagerV2 ads = Manager.Get<HeyzapManagerV2>();
            ShowAdResult result = new ShowAdResult { adWasShown = ads != null && ads.ShowRewarded(onFinished) };
            Log(true, result.adWasShown, "rewarded video");
            return result;
        }

        /// <summary>
        /// The ad network logs what it shows; this logs what was not shown.
        /// </summary>
        private static void Log(bool canShowLog, bool shown, string what)
        {
            if (canShowLog && !shown)
            {
                Debug.Log("[ads] " + what + " not shown");
            }
        }
    }
}
