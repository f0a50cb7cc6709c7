// Stands in for the ad network SDK behind the game's ads handler: banners, interstitial videos
// and rewarded videos are always available, show at once and are watched to the end.
using System;
using UnityEngine;

namespace AdNetwork
{
    /// <summary>
    /// The ad network. Each show prints one log line.
    /// </summary>
    public static class Ads
    {
        /// <summary>
        /// Starts the network; there is nothing to set up.
        /// </summary>
        public static void Start()
        {
            Debug.Log("[ads] started");
        }

        public static bool IsBannerAvailable()
        {
            return true;
        }

        public static void ShowBanner()
        {
            Debug.Log("[ads] banner shown");
        }

        public static void HideBanner()
        {
        }

        public static bool IsInterstitialAvailable()
        {
            return true;
        }

        /// <summary>
        /// Shows an interstitial video; it closes at once.
        /// </summary>
        public static void ShowInterstitial(Action onClosed)
        {
            Debug.Log("[ads] interstitial video shown");
            onClosed?.Invoke();
        }

        public static bool IsRewardedAvailable()
        {
            return true;
        }

        /// <summary>
        /// Shows a rewarded video; it is watched to the end at once, so onFinished gets true.
        /// </summary>
        public static void ShowRewarded(Action<bool> onFinished)
        {
            Debug.Log("[ads] rewarded video watched");
            onFinished?.Invoke(true);
        }
    }
}
