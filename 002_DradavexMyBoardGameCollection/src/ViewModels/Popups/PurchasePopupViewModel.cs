/*
 * Drives the premium upgrade popup: buying, restoring earlier purchases, or watching a rewarded ad
 * for an ad-free period. Purchase and restore handle results the same way. A null result or a
 * false ResultValue shows a toast, while success sets App.HasBoughtPremium, publishes
 * PurchasePremiumStateChangedEvent and shows a confirmation; in both cases the popup then closes.
 * On opening, VisualizeReward shows the projected ad-free end time from App.RewardTracker, or "-"
 * when none lies in the future.
 */
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class PurchasePopupViewModel : ViewModelBase
    {
        public string AdFreeUntil
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        #region commands

        public ICommand OnWatchRewardVideoCommand => GetCommand(async () =>
        {
            await OnWatchRewardVideo();
        });

        public ICommand RestorePurchasesCommand => GetCommand(async () =>
        {
            await RestorePurchases();
        });

        public ICommand PurchaseCommand => GetCommand(async () =>
        {
            await ContinuePurchaseProcess(true);
        });

        public ICommand CancelCommand => GetCommand(async () =>
        {
            await Close();
        });

        public ICommand ClosePopupCommand => GetCommand(async () =>
        {
            await NavigationService.GoBackAsync();
        });

        #endregion

        #region ctor

        public PurchasePopupViewModel(INavigationService navigationService, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, eventAggregator, userDialogs)
        {

        }

        #endregion

    #region framework override

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
       // The navigation parameters are not used; opening only refreshes the ad-free display.
       VisualizeReward();
    }

    #endregion
    #region commands actions

    private async Task RestorePurchases()
    {
        // The loading indicator is hidden, and the popup closed, in the finally block on every
        // path, including the early returns and exceptions.
        UserDialogs?.ShowLoading();
        try
        {
            var result = await PurchaseHelper.RestorePurchases();

            if (result == null)
            {
                ShowToast("Unexpected error.");
                return;
            }

            if (!result.ResultValue)
            {
                // When the helper gives no message, a generic text is shown instead.
                ShowToast(result.Message ?? "No error description");
                return;
            }

            App.HasBoughtPremium = true;
            PublishEvent<PurchasePremiumStateChangedEvent>();

           ShowToast(Resources.AppResources.UpgradeResultBought);
        }
        finally
        {
            UserDialogs?.HideLoading();
            await Close();
        }
    }

    private async Task ContinuePurchaseProcess(bool isYes)
    {
        // PurchaseCommand always passes true, so the false branch, which neither buys nor closes,
        // is not reached from this class.
        if (isYes)
        {
            var result = await PurchaseHelper.Purchase();

            if (result == null)
            {
                ShowToast("Unexpected error.");
            }
            else if (!result.ResultValue)
            {
                ShowToast(result.Message ?? "No error description");
            }
            else
            {
                App.HasBoughtPremium = true;
                PublishEvent<PurchasePremiumStateChangedEvent>();
                ShowToast(Resources.AppResources.UpgradeResultBought);
            }

            await Close();
        }
    }

    #endregion

    #region admob

    private async Task OnWatchRewardVideo()
        {
            // If no ad is ready, one load is requested and the code waits 500 ms once before
            // checking again.
            if (!App.Ads.IsRewardAdAvailable())
            {
                App.Ads.LoadRewardAd();
                await Task.Delay(500);
            }

            if (App.Ads.IsRewardAdAvailable())
            {
                App.Ads.ShowReward(RewardEarned);

                // On iOS the popup closes right after the ad is shown; on Android it closes in
                // RewardEarned instead.
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    await Close().ConfigureAwait(false);
            } else 
                await ShowInfoPopupAsync(Resources.AppResources.Rewards, Resources.AppResources.NoRewardsAvailable);
        }

        private void RewardEarned()
        {
            // Records the ad-free reward, passing the event aggregator to the tracker.
            App.RewardTracker.EarnedAdFree(EventAggregator);

            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                Close().ConfigureAwait(false);
        }

        private void VisualizeReward()
        {
            // A missing or past end time shows "-"; for example, an end time of yesterday gives
            // "-", while one tomorrow shows its long date and long time.
            if (App.RewardTracker.AddFreeUntilProjected == null || App.RewardTracker.AddFreeUntilProjected < DateTime.Now)
                AdFreeUntil = "-";
            else
                AdFreeUntil = App.RewardTracker.AddFreeUntilProjected.Value.ToLongDateString() + " " + App.RewardTracker.AddFreeUntilProjected.Value.ToLongTimeString();
        }

        #endregion
    }
}
