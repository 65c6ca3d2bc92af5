/*
 * Builds the "More" menu page: a fixed list of navigation entries, links and commands, plus a
 * display of purchase status, ad-free reward time and the signed-in account. GetItems supplies six
 * menu entries, each carrying its own command. OnItemSelected runs the command of the chosen entry
 * and clears the selection. Each visit to the page refreshes the purchase flag, the reward text
 * and the account email. Watching a reward video goes through App.Ads, and RewardEarned is passed
 * in as the callback that records the reward and updates AdFreeUntil.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.CloudService.Auth;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.MoreList;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class MoreListViewModel : ListViewModel<MoreItem>, ITitle
    {
        #region " Construction "
        public MoreListViewModel(INavigationService navigationService, IUserDialogs userDialogs, IEventAggregator eventAggregator) : base(navigationService, eventAggregator, userDialogs)
        {
        }
        #endregion

        #region " Properties "
        /// <summary>
        /// True only while Items is null or empty, so the static menu is built once and kept on
        /// later visits.
        /// </summary>
        protected override bool RefreshOnNavigatedTo => Items == null || Items.Count == 0;

        public new System.Action<string> OnTitleUpdated { get; set; }
        /// <summary>
        /// Read-only; always the localized "More" resource string.
        /// </summary>
        public string Title => AppResources.More;
        /// <summary>
        /// Text shown for the ad-free period: "-" when there is none, otherwise a long date and
        /// time, set by VisualizeReward.
        /// </summary>
        public string AdFreeUntil { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Null when no user context is available.
        /// </summary>
        public string AuthenticatedAsUserEmail { get => GetValue<string>(); set => SetValue(value); }

        public ICommand OnWatchRewardVideoCommand => GetCommand(async () => await OnWatchRewardVideo());
        public ICommand OpenRedditCommand => GetCommand(async () => await Helper.OpenBrowser("https://www.reddit.com/r/boardgamesapp"));
        public ICommand OpenFacebookCommand => GetCommand(async () => await Helper.OpenBrowser("https://www.facebook.com/boardgamesapp"));
        public ICommand OpenTwitterCommand => GetCommand(async () => await Helper.OpenBrowser("https://www.twitter.com/boardgamesapp"));
        public ICommand OpenWebsiteCommand => GetCommand(async () => await Helper.OpenBrowser("https://www.boardgames.example"));
        public ICommand OpenEmailCommand => GetCommand(async () => await Helper.SendEmail("contact@boardgames.example", "My Board Game Collection"));
        /// <summary>
        /// Passes four values to Share: the app name, a translated title, a translated description
        /// with a link appended, and the same link on its own.
        /// </summary>
        public ICommand ShareCommand => GetCommand(async () => await Share("My Board Game Collection", 
            Helper.GetTranslationText("ShareTitle"), 
            $"{Helper.GetTranslationText("ShareDescription")} https://www.boardgames.example#my-board-game-collection", 
            $"https://www.boardgames.example#my-board-game-collection"));
        public ICommand PurchaseCommand => GetCommand(async () => await StartPurchaseProcess());
        public List<MoreItem> OptionItems { get => GetValue<List<MoreItem>>(); set => SetValue(value); }
        /// <summary>
        /// Computed from App.HasBoughtPremium with no change notification of its own, which is why
        /// OnNavigatedTo raises PropertyChanged for it.
        /// </summary>
        public bool HasPurchased => App.HasBoughtPremium;
        #endregion

        #region " Methods "
        protected override async Task<IEnumerable<MoreItem>> GetItems()
        {
            // Completes at once; the list is built without any asynchronous work.
            await Task.CompletedTask;

            // Six entries, each opening a different page through its own DelegateCommand;
            // OnItemSelected runs that command when the entry is chosen.
            var items = new List<MoreItem>()
            {
                new MoreItem
                {
                    IconName = "\U0000F572",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.CollectionList)),
                    Title = AppResources.Collections,
                    Description = AppResources.OptionCollectionsDescription,
                },
                new MoreItem
                {
                    IconName = "\U0000F59F",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.LanguageList)),
                    Title = AppResources.Languages,
                    Description = AppResources.OptionLanguagesDescription,
                },
                new MoreItem
                {
                    IconName = "\U0000F34E",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.LocationList)),
                    Title = AppResources.Locations,
                    Description = AppResources.OptionLocationsDescription,
                },
                new MoreItem
                {
                    IconName = "\U0000F848",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.PersonList)),
                    Title = AppResources.People,
                    Description = AppResources.OptionPeopleDescription,
                },
                new MoreItem
                {
                    IconName = "\U0000F4F9",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.TagList)),
                    Title = AppResources.Tags,
                    Description = AppResources.OptionTagsDescription,
                },
                new MoreItem
                {
                    IconName = "\U0000F493",
                    Command = new DelegateCommand(()=> NavigateToAsync(Pages.Settings)),
                    Title = AppResources.OptionSettings,
                    Description = AppResources.OptionSettingsDescription,
                },
            };

            return items;
        }
        #endregion

        #region " Page event handlers "
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Runs the base navigation handling first, which may load the menu items given
            // RefreshOnNavigatedTo.
            base.OnNavigatedTo(parameters);

            // Refresh Purchase status                        
            RaisePropertyChanged("HasPurchased");

            // Visualize reward
            VisualizeReward();

            // Get account info
            var userContext = await App.GetUserContext();
            // Clears the email when no one is signed in, so a value from an earlier visit is not
            // left on screen.
            if (userContext == null)
            {
                AuthenticatedAsUserEmail = null;
            }
            else
            {
                AuthenticatedAsUserEmail = userContext.Email;
            }
        }

        /// <summary>
        /// Start billing process of MBGC app
        /// </summary>
        private async Task StartPurchaseProcess()
        {
            // Purchasing is handled by a separate popup page; this view model only navigates to
            // it.
            await NavigateToAsync(Popup.Purchase);
        }
        #endregion

        #region " Event/command methods "
        /// <summary>
        /// A null argument falls back to SelectedItem, and if both are null nothing happens.
        /// </summary>
        protected override Task OnItemSelected(MoreItem item)
        {
            // Handling of selected item
            if (item == null)
                item = SelectedItem;

            // Nothing selected
            if (item == null)
                return Task.CompletedTask;

            // Click event handler
            item.Command?.Execute(null);

            // Deselect item
            SelectedItem = null;

            // Clearing SelectedItem afterwards lets the same entry be chosen again.
            return Task.CompletedTask;
        }

        private async Task OnWatchRewardVideo()
        {
            // Check if earlier loading was triggered
            if (!App.Ads.IsRewardAdAvailable())
            {
                // Loading is requested only when no ad is ready yet.
                App.Ads.LoadRewardAd();
            }

            // Check if video is ready
            if (!App.Ads.IsRewardAdAvailable())
            {
                // The second check runs right after LoadRewardAd, so unless an ad became ready at
                // once this popup is shown and a later tap may find it loaded.
                await ShowInfoPopupAsync(AppResources.Rewards, AppResources.NoRewardsAvailable);
            }

            else
            {
                // Show video
                App.Ads.ShowReward(RewardEarned);
            }
        }

        /// <summary>
        /// Called back by App.Ads.ShowReward once the user has earned the reward.
        /// </summary>
        private void RewardEarned()
        {
            // Earned
            App.RewardTracker.EarnedAdFree(EventAggregator);

            // Visualize reward
            VisualizeReward();

            // Load, because for iOS we don't preload
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On other platforms the next ad is not loaded here; OnWatchRewardVideo loads one
                // when none is ready.
                App.Ads.LoadRewardAd();
            }
        }

        /// <summary>
        /// Shows "-" when the projected end is null or already before DateTime.Now. Otherwise it
        /// shows the long date and long time in the current culture, joined by a space, so an end
        /// one hour ahead reads as today's long date followed by that time.
        /// </summary>
        private void VisualizeReward()
        {
            // Get reward end date
            if (App.RewardTracker.AddFreeUntilProjected == null || App.RewardTracker.AddFreeUntilProjected < System.DateTime.Now)
            {
                AdFreeUntil = "-";
            }
            else
            {
                AdFreeUntil = $"{App.RewardTracker.AddFreeUntilProjected.Value.ToLongDateString()} {App.RewardTracker.AddFreeUntilProjected.Value.ToLongTimeString()}";
            }
        }
        #endregion
    }
}
