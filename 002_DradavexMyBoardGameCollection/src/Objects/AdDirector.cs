/*
 * Decides when full-screen ads appear and builds the banner ad view once, handing platform work to
 * the IAd dependency service. ShowAds gates every interstitial: none are shown while ad-free
 * reward minutes remain or premium has been bought. Each ad type has a counter and a threshold.
 * ShowInterstitial shows the ad when the counter reaches the threshold, resets it, and counts
 * every call made while ads are on. WillShowInterstitial makes the same check without changing
 * state, so it predicts the next ShowInterstitial only if called before it. Reward-ad calls pass
 * straight through to the service.
 */
using System;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Controls;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Objects
{
    public class AdDirector
    {
        public enum AdType
        {
            Detail,
            ExternalLink
        }

        private View _adControl;
        /// <summary>
        /// Uses the height reported by the platform service when it is positive. Otherwise it falls
        /// back to 90 on UWP, 110 on tablets and 75 elsewhere. The static AdHeight field calls this
        /// during type initialization, so IAd must be registered before the class is first used.
        /// </summary>
        private static int GetAdHeight()
        {
            int adHeight = Xamarin.Forms.DependencyService.Get<IAd>().GetAdHeight();
            if (adHeight > 0)
            {
                return adHeight;
            }

            if (Device.RuntimePlatform == "UWP")
            {
                return 90;
            }

            if (Device.Idiom == TargetIdiom.Tablet)
                return 110;

            return 75;
        }
        public View AdControl
        {
            get
            {
                if (_adControl == null)
                {
                    // Created on first access and then reused, so every caller gets the same view
                    // instance.
                    _adControl = new AdView() { HeightRequest = GetAdHeight(), HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.Black };
                }
                return _adControl;
            }
        }

        public static int AdHeight = GetAdHeight();

        /// <summary>
        /// Starting counter per type, from integer division of the launch count. Example:
        /// LaunchCount 9 gives 9/4 = 2 for both types. LaunchCount 20 gives 5, capped to 4 for
        /// Detail and 2 for ExternalLink, so returning users reach their first ad sooner.
        /// </summary>
        private readonly Dictionary<AdType, int> _adCount = new Dictionary<AdType, int>()
        {
            { AdType.Detail, Math.Min(AppSettings.LaunchCount / 4, 4) },
            { AdType.ExternalLink, Math.Min(AppSettings.LaunchCount / 4, 2) },
        };

        /// <summary>
        /// Number of counted calls needed before an interstitial of each type is shown.
        /// </summary>
        private readonly Dictionary<AdType, int> _countUntilAd = new Dictionary<AdType, int>()
        {
            {AdType.Detail, Format.MaxSearchResultsPerSource + 4 },
            {AdType.ExternalLink, Format.MaxSearchResultsPerSource + 1 },
        };

        private readonly IAd _iAd;

        public AdDirector()
        {
            _iAd = Xamarin.Forms.DependencyService.Get<IAd>();
        }

        public bool WillShowInterstitial(AdType adType)
        {
            if (!ShowAds())
                return false;

            if (_adCount[adType] >= _countUntilAd[adType])
                return true;

            return false;
        }

        public bool ShowAds()
        {
            if (App.RewardTracker.AdFreeTotalMinutesRemaining > 0)
                return false;

            if (App.HasBoughtPremium)
                return false;

            return true;
        }

        public void ShowInterstitial(AdType adType, Action onActionAdClosed)
        {
            if (!ShowAds())
                return;

            // Example with a threshold T: when the counter equals T, the ad is shown and the
            // counter drops to 0, then becomes 1 below. It reaches T again after T more calls, so
            // one ad appears every T calls. When ShowAds is false, the early return leaves the
            // counter unchanged.
            if (_adCount[adType] >= _countUntilAd[adType])
            {
                Helper.LogDebug("---------- Showing Intertestitial Ad");
                _iAd.ShowFullscreenAd(onActionAdClosed);

                Helper.LogDebug("---------- Reset Intertestitial Ad Count");
                _adCount[adType] = 0;
            }
            _adCount[adType]++;
        }

        public bool IsRewardAdAvailable()
        {
            return _iAd.IsRewardAdLoaded();
        }

        public void LoadRewardAd()
        {
            _iAd.LoadRewardAd();
        }

        public void ShowReward(Action onReward)
        {
            _iAd.ShowRewardAd(onReward);
        }

    }
}
