/*
 * Shows full-screen interstitial and rewarded ads through Google Mobile Ads, registered with the
 * Xamarin.Forms dependency service for the shared app. The interstitial is created lazily once and
 * reused. A load starts only when the ad is neither loaded nor loading, and after each close a
 * listener runs the caller's action and starts the next load. The rewarded ad is replaced by a new
 * instance on every load call, and its show listener starts that replacement as soon as the ad
 * opens. Failures while showing are reported to App Center Crashes and logged.
 */
using Android.Gms.Ads;
using Android.Gms.Ads.Rewarded;
using Android.OS;
using Microsoft.AppCenter.Crashes;
using System;
using Plugin.CurrentActivity;
using Dradavex.MyBoardGameCollection.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(Dradavex.MyBoardGameCollection.Droid.Dependencies.Ad))]
namespace Dradavex.MyBoardGameCollection.Droid.Dependencies
{
    public class Ad : IAd
    {
        /// <summary>
        /// Created on first need by EnsureInterstitial and kept for the object's lifetime, so its
        /// load state carries over between calls.
        /// </summary>
        InterstitialAd _interstitial;
        /// <summary>
        /// Null until LoadRewardAd runs; each later load overwrites it with a fresh instance.
        /// </summary>
        RewardedAd _rewardedAd;

        public Ad()
        {
        }

        void EnsureInterstitial()
        {
            // Every interstitial path calls this first, so _interstitial is non-null once it
            // returns.
            if (_interstitial == null)
            {
                _interstitial = new InterstitialAd(CrossCurrentActivity.Current.AppContext)
                {
                    AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID"
                };
            }
        }

        public void LoadInterstitialAd()
        {
            EnsureInterstitial();

            if (!_interstitial.IsLoaded && !_interstitial.IsLoading)
            {
                _interstitial.LoadAd(GetAdRequest());
            }
        }

        public int GetAdHeight()
        {
            // Tablets get 110; phones and every other idiom get 85.
            if (Device.Idiom == TargetIdiom.Tablet)
                return 110;

            return 85;
        }

        public AdRequest GetAdRequest()
        {
            // A plain request with no extras, shared by interstitial and rewarded loads.
            return new AdRequest.Builder().Build();
        }

        public void ShowFullscreenAd(Action onAdClosedAction)
        {
            try
            {
                EnsureInterstitial();

                // Shows only an ad that is ready. The listener is replaced on each show, so the
                // latest caller's action is the one that runs on close.
                if (_interstitial.IsLoaded)
                {
                    _interstitial.AdListener = new MyAdListener(() =>
                    {
                        onAdClosedAction?.Invoke();
                        // Reloading after close keeps the next show call ready.
                        this.LoadInterstitialAd();
                    });
                    _interstitial.Show();
                }
                else if (!_interstitial.IsLoading)
                {
                    // When no ad is ready, the caller's action is not run here; this only starts a
                    // load, and skips it if one is already in flight.
                    LoadInterstitialAd();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Helper.LogDebug(ex);

                // Still runs the caller's action so the app's flow continues even when showing
                // fails.
                onAdClosedAction?.Invoke();
            }
        }

        public bool IsRewardAdLoaded()
        {
            Helper.LogDebug("IsRewardadLoaded");
            // False until a rewarded ad has been created and has finished loading.
            return _rewardedAd?.IsLoaded ?? false;
        }

        public void LoadRewardAd()
        {
            Helper.LogDebug("LoadRewardAd");
            // Each call discards the previous instance, so IsRewardAdLoaded and ShowRewardAd only
            // ever look at the newest one.
            this._rewardedAd = new RewardedAd(CrossCurrentActivity.Current.AppContext,
                "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID");
            _rewardedAd.LoadAd(this.GetAdRequest(), new LoadCallback());
        }

        public void ShowRewardAd(Action onReward)
        {
            Helper.LogDebug("ShowRewardAd");
            try
            {
                // ReSharper disable once MergeConditionalExpression
                var rewardedAd = _rewardedAd;
                // Copied to a local so the null check and the loaded check see the same instance.
                if (rewardedAd != null && rewardedAd.IsLoaded)
                {
                    _rewardedAd.Show(CrossCurrentActivity.Current.Activity,
                        new RewardAdListener(onReward,
                            () => { this.LoadRewardAd(); }));
                }
                else
                {
                    // Starts a load, then shows only if the new instance already reports loaded;
                    // otherwise nothing is shown and onReward is not invoked.
                    LoadRewardAd();

                    // ReSharper disable once MergeConditionalExpression
                    rewardedAd = _rewardedAd;
                    if (rewardedAd != null && rewardedAd.IsLoaded)
                    {
                        _rewardedAd.Show(CrossCurrentActivity.Current.Activity,
                            new RewardAdListener(onReward,
                                () => { this.LoadRewardAd(); }));
                    }
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Helper.LogDebug(ex);
            }
        }

        /// <summary>
        /// Bridges rewarded-ad callbacks to actions: onRewardEarned fires on OnUserEarnedReward,
        /// and onLoadAd fires on OnRewardedAdOpened, so the next ad starts loading while this one
        /// is on screen.
        /// </summary>
        public class RewardAdListener : RewardedAdCallback
        {
            private Action _onLoadAd;
            private Action _onRewardEarned;

            public RewardAdListener(Action onRewardEarned, Action onLoadAd)
            {
                _onLoadAd = onLoadAd;
                _onRewardEarned = onRewardEarned;
            }

            public override void OnRewardedAdOpened()
            {
                Helper.LogDebug("OnRewardedAdOpened");
                _onLoadAd?.Invoke();
            }

            public override void OnRewardedAdClosed()
            {
                Helper.LogDebug("OnRewardedAdClosed");
            }

            public override void OnUserEarnedReward(IRewardItem p0)
            {
                Helper.LogDebug("OnUserEarnedReward");
                _onRewardEarned?.Invoke();
            }
        }

        /// <summary>
        /// Both overrides only defer to the base class, so load success or failure is not acted on
        /// here.
        /// </summary>
        public class LoadCallback : RewardedAdLoadCallback
        {
            public override void OnRewardedAdFailedToLoad(int p0)
            {
                base.OnRewardedAdFailedToLoad(p0);
            }

            public override void OnRewardedAdLoaded()
            {
                base.OnRewardedAdLoaded();
            }
        }

        /// <summary>
        /// Adapts the interstitial close event to an action, calling the base handler first and
        /// then the action.
        /// </summary>
        public class MyAdListener : AdListener
        {
            private readonly Action _onAdClosedAction;

            public MyAdListener(Action onAdClosedAction)
            {
                _onAdClosedAction = onAdClosedAction;
            }

            public override void OnAdClosed()
            {
                base.OnAdClosed();
                _onAdClosedAction?.Invoke();
            }
        }
    }
}
