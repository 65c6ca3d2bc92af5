/*
 * Base content page that keeps an ad slot in step with whether ads should show. On appearing it
 * refreshes the slot, subscribes to the premium-state event through the bound view model's event
 * aggregator, and listens for "RewardAdded" messages. On disappearing it unsubscribes from the
 * premium event. AdLayout defaults to null, so the ad logic does nothing unless a subclass
 * overrides it.
 */
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Events = Dradavex.MyBoardGameCollection.Events;

namespace Dradavex.MyBoardGameCollection.Views.Base
{
    /// <summary>
    /// Base for all content pages.
    /// </summary>
    public class BaseContentPage : ContentPage
    {
        /// <summary>
        /// Gets the ad layout.
        /// </summary>
        public virtual StackLayout AdLayout => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseContentPage"/> class.
        /// </summary>
        public BaseContentPage()
        {
            // Sets the app-wide Android soft input mode to resize, so the window shrinks when the
            // keyboard opens.
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        /// <inheritdoc/>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CheckForAdView();

            if (BindingContext is ViewModelBase vm)
            {
                // A premium purchase change re-runs CheckForAdView, which adds or removes the ad.
                vm.EventAggregator?.GetEvent<Events.PurchasePremiumStateChangedEvent>().Subscribe(CheckForAdView);
            }

            MessagingCenter.Subscribe<RewardTracker>(this, "RewardAdded", OnRewardAdded);
        }

        private void OnRewardAdded(RewardTracker rewardTracker)
        {
            if (!App.Ads.ShowAds() && AdLayout?.Children.Count > 0)
            {
                // The clear is posted to the main thread, where UI children must be changed.
                Device.BeginInvokeOnMainThread(() =>
                {
                    AdLayout?.Children.Clear();
                });
            }
        }

        /// <inheritdoc/>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (BindingContext is ViewModelBase vm)
            {
                vm.EventAggregator?.GetEvent<Events.PurchasePremiumStateChangedEvent>().Unsubscribe(CheckForAdView);
            }
        }

        private void CheckForAdView()
        {
            // Clearing first makes the count check below pass whenever AdLayout exists, so the ad
            // control is never added twice.
            AdLayout?.Children.Clear();
            if (App.Ads.ShowAds() && AdLayout?.Children.Count == 0)
            {
                AdLayout?.Children.Add(App.Ads.AdControl);
            }
        }

        /// <summary>
        /// Get the fab to be control it's visibility.
        /// </summary>
        /// <returns>Fab or null.</returns>
        protected virtual Refractored.FabControl.FloatingActionButtonView GetFab()
        {
            return null;
        }
    }
}
