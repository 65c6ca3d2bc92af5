/*
 * Ad contract with separate load and show calls for interstitial and reward ads, each show taking
 * a callback.
 */
using System;
namespace Dradavex.MyBoardGameCollection.Interfaces
{
    public interface IAd
    {
        int GetAdHeight();


        void LoadInterstitialAd();
        void ShowFullscreenAd(Action onAdClosedAction);

        void LoadRewardAd();
        /// <summary>
        /// Lets callers check readiness before calling ShowRewardAd.
        /// </summary>
        bool IsRewardAdLoaded();
        void ShowRewardAd(Action onReward);
    }
}
