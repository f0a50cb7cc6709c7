using System;
using AdNetwork;
using UnityEngine;

namespace Common.Managers
{
    /// <summary>
    /// Connects the game to the ad network: starts it, shows its banner and videos, and spaces
    /// interstitial videos at least VIDEO_INTERVAL realtime seconds after the last video.
    /// </summary>
    public class HeyzapManagerV2 : Manager
    {
        private const float VIDEO_INTERVAL = 120f;

        private bool _bannerShown = false;
        private float _lastVideoTime = float.NegativeInfinity;

        public override void Init()
        {
            Ads.Start();
        }

        public bool AreAnyAdsAvaible()
        {
            return Ads.IsInterstitialAvailable() || Ads.IsRewardedAvailable();
        }

        /// <summary>
        /// False when no banner is available; a banner already shown stays as it is.
        /// </summary>
        public bool ShowBanner()
        {
            if (_bannerShown)
            {
                return true;
            }
            if (!Ads.IsBannerAvailable())
            {
                return false;
            }
            Ads.ShowBanner();
            _bannerShown = true;
            return true;
        }

        public void HideBanner()
        {
            if (!_bannerShown)
            {
                return;
            }
            Ads.HideBanner();
            _bannerShown = false;
        }

        /// <summary>
        /// False when the last video was less than VIDEO_INTERVAL seconds ago or none is available.
        /// </summary>
        public bool ShowInterstitial()
        {
            if (Time.realtimeSinceStartup - _lastVideoTime < VIDEO_INTERVAL)
            {
                return false;
            }
            if (!Ads.IsInterstitialAvailable())
            {
                return false;
            }
            VideoShown();
            Ads.ShowInterstitial(null);
            return true;
        }

        /// <summary>
        /// onFinished gets whether the video was watched to the end; it is not called when no
        /// video is available.
        /// </summary>
        public bool ShowRewarded(Action<bool> onFinished)
        {
            if (!Ads.IsRewardedAvailable())
            {
                return false;
            }
            VideoShown();
            Ads.ShowRewarded(onFinished);
            return true;
        }

        private void VideoShown()
        {
            _lastVideoTime = Time.realtimeSinceStartup;
        }
    }
}
