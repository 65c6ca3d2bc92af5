// Stand-in for Google Mobile Ads (Xamarin.GooglePlayServices.Ads 19.x API, not served): no network; by default every load gets no fill (banner empty, no interstitial, reward video fails to load). Only a test setting MobileAds.TestFill makes loads fill.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public const int ErrorCodeNoFill = 3;

        /// <summary>Test-only switch: when true, loads complete with an ad.</summary>
        public static bool TestFill { get; set; }

        /// <summary>What the ad stand-in was asked to do, oldest first.</summary>
        public static List<string> Log { get; } = new List<string>();

        internal static void Load(string what, AdRequest request, Action filled, Action failed)
        {
            lock (Log)
                Log.Add("load " + what + (request.NetworkExtras.Count > 0 ? " (extras)" : ""));
            // Results arrive later through the main looper, never inside LoadAd, as with the real
            // SDK's asynchronous callbacks. The only failure ever reported is no fill (3), while
            // the real SDK can also report internal, invalid-request and network errors.
            Looper.MainLooper.Post(() =>
            {
                if (TestFill)
                    filled();
                else
                    failed();
            });
        }
    }

    public class AdRequest
    {
        AdRequest(Dictionary<Java.Lang.Class, Bundle> extras)
        {
            NetworkExtras = extras;
        }

        public IReadOnlyDictionary<Java.Lang.Class, Bundle> NetworkExtras { get; }

        public class Builder
        {
            readonly Dictionary<Java.Lang.Class, Bundle> _extras = new Dictionary<Java.Lang.Class, Bundle>();

            public Builder AddNetworkExtrasBundle(Java.Lang.Class adapterClass, Bundle networkExtras)
            {
                _extras[adapterClass] = networkExtras;
                return this;
            }

            public AdRequest Build() => new AdRequest(new Dictionary<Java.Lang.Class, Bundle>(_extras));
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdOpened()
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    public sealed class AdSize
    {
        AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static AdSize SmartBanner { get; } = new AdSize(-1, -2);
    }

    public class AdView : Android.Views.ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        /// <summary>True once a load filled the banner (never without <see cref="MobileAds.TestFill"/>).</summary>
        public bool HasAd { get; private set; }

        public void LoadAd(AdRequest request)
        {
            MobileAds.Load("banner", request, () =>
            {
                HasAd = true;
                AdListener?.OnAdLoaded();
            }, () => AdListener?.OnAdFailedToLoad(MobileAds.ErrorCodeNoFill));
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }
        public bool IsLoading { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoading = true;
            MobileAds.Load("interstitial", request, () =>
            {
                IsLoading = false;
                IsLoaded = true;
                AdListener?.OnAdLoaded();
            }, () =>
            {
                IsLoading = false;
                AdListener?.OnAdFailedToLoad(MobileAds.ErrorCodeNoFill);
            });
        }

        /// <summary>Shows the loaded ad, which the user closes at once.</summary>
        public void Show()
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            lock (MobileAds.Log)
                MobileAds.Log.Add("show interstitial");
            AdListener?.OnAdOpened();
            AdListener?.OnAdClosed();
        }
    }
}

namespace Android.Gms.Ads.Rewarded
{
    public interface IRewardItem
    {
        string Type { get; }
        int Amount { get; }
    }

    public abstract class RewardedAdCallback
    {
        public virtual void OnRewardedAdOpened()
        {
        }

        public virtual void OnRewardedAdClosed()
        {
        }

        public abstract void OnUserEarnedReward(IRewardItem p0);
    }

    public class RewardedAdLoadCallback
    {
        public virtual void OnRewardedAdFailedToLoad(int p0)
        {
        }

        public virtual void OnRewardedAdLoaded()
        {
        }
    }

    public class RewardedAd
    {
        public RewardedAd(Context context, string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public string AdUnitId { get; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request, RewardedAdLoadCallback callback)
        {
            MobileAds.Load("rewarded", request, () =>
            {
                IsLoaded = true;
                callback.OnRewardedAdLoaded();
            }, () => callback.OnRewardedAdFailedToLoad(MobileAds.ErrorCodeNoFill));
        }

        /// <summary>Shows the loaded ad; the user watches it to the end (reward earned) and closes it.</summary>
        public void Show(Android.App.Activity activity, RewardedAdCallback callback)
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            lock (MobileAds.Log)
                MobileAds.Log.Add("show rewarded");
            callback.OnRewardedAdOpened();
            // The reward is always of type "reward" with amount 1. The real SDK reports the type
            // and amount configured for the ad unit.
            callback.OnUserEarnedReward(new RewardItem());
            callback.OnRewardedAdClosed();
        }

        sealed class RewardItem : IRewardItem
        {
            public string Type => "reward";
            public int Amount => 1;
        }
    }
}

namespace Google.Ads.Mediation.Admob
{
    public class AdMobAdapter
    {
    }
}
