/*
 * Runs the app's tabbed main screen. Whenever the selected tab changes, it swaps tab icons between
 * an active and an inactive glyph, shows the selected page's view-model title and keeps it
 * updated, and tells that view model it was navigated to. OnAppearing refreshes the icons and
 * title the same way. On the first appearance only, it also starts ad loading.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Interfaces;
using Microsoft.AppCenter.Crashes;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : TabbedPage
    {
        /// <summary>
        /// Tab that was selected before the current one. It stays null until the first tab change.
        /// </summary>
        Page _previousPage;
        /// <summary>
        /// Ensures the ad loading in OnAppearing runs only on the page's first appearance.
        /// </summary>
        bool _hasRun = false;

        public MainPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Helper.LogDebug(ex);
                // Rethrows after logging, so a failed XAML load still makes construction fail.
                throw;
            }

            this.CurrentPageChanged += OnCurrentPageChanged;
        }

        ImageSource GetIconImageSource(string glyphName)
        {
            // On platforms other than iOS and UWP the color stays null and is passed to
            // Helper.GetFontImageSource as null.
            Color? color = null;

            if(Device.RuntimePlatform == Device.iOS)
            {
                color = Color.White;
            }
            else if (Device.RuntimePlatform == Device.UWP)
            {
                color = Color.White;
            }

            var size = 24.0;

            // UWP gets 48 instead of 24.
            if (Device.RuntimePlatform == Device.UWP)
            {
                size = 48.0;
            }

            return Helper.GetFontImageSource(glyphName, color, size);
        }

        void SetPageIcon(Page page, bool isActive)
        {
            switch (page)
            {
                case NavigationPage navigationPage:
                    // Recurses so a tab wrapped in a NavigationPage gets its icon set on the page
                    // it currently shows.
                    SetPageIcon(navigationPage.CurrentPage, isActive);
                    break;
                case BoardGameSearchPage searchPage:
                    // Each case uses the first glyph when the tab is active and the second when it
                    // is inactive.
                    searchPage.IconImageSource = GetIconImageSource((isActive ? "凌" : "稜"));
                    break;
                case BoardGameListPage boardGameListPage:
                    boardGameListPage.IconImageSource = GetIconImageSource((isActive ? "﹎" : "﹏"));
                    break;
                case PlaySessionListPage playSessionListPage:
                    playSessionListPage.IconImageSource = GetIconImageSource((isActive ? "\uF40C" : "\uF40D"));
                    break;
                case ToolListPage toolListPage:
                    toolListPage.IconImageSource = GetIconImageSource((isActive ? "嶺" : "怜"));
                    break;
                case MoreListPage moreListPage:
                    moreListPage.IconImageSource = GetIconImageSource((isActive ? "\uF7C2" : "ﭩ"));
                    break;
                default:
                    // Other page types keep whatever icon they already have.
                    break;
            }
        }

        void OnCurrentPageChanged(object sender, EventArgs e)
        {
            try
            {
                // After the first change, only the previously selected tab needs resetting. With
                // no previous tab recorded, every tab is reset instead.
                if (_previousPage != null)
                {
                    SetPageIcon(_previousPage, false);
                }
                else
                {
                    foreach (Page page in Children)
                    {
                        SetPageIcon(page, false);
                    }
                }

                SetPageIcon(CurrentPage, true);

                if (CurrentPage.BindingContext is ViewModelBase viewModelBase)
                {
                    if (viewModelBase is ITitle titleViewModel)
                    {
                        Title = titleViewModel?.Title;

                        // Replaces the callback on each selection, so the view model's later title
                        // updates reach this page's Title. The assignment is queued onto the UI
                        // thread through BeginInvokeOnMainThread.
                        titleViewModel.OnTitleUpdated = updatedTitle =>
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Title = updatedTitle;
                            });
                        };
                    }

                    // The navigation parameter is null.
                    viewModelBase.OnNavigatedTo(null);
                }

                // Recorded so the next change can deactivate just this tab.
                _previousPage = CurrentPage;
            }
            catch (Exception ex)
            {
                Helper.LogDebug(ex);
                // Exceptions are logged and reported rather than propagated, so a failing handler
                // does not break tab switching.
                Crashes.TrackError(ex);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            foreach (Page page in Children)
            {
                // Marks only the current tab active and every other tab inactive.
                SetPageIcon(page, page == CurrentPage);
            }

            if (CurrentPage.BindingContext is ViewModelBase viewModelBase)
            {
                // Title becomes null when the view model does not implement ITitle.
                Title = (viewModelBase as ITitle)?.Title;
            }

            if (!_hasRun)
            {
                _hasRun = true;

                // The two checks are independent: the interstitial loads when ShowAds() is true,
                // and the reward ad loads whenever premium was not bought, so both may load.
                if (App.Ads.ShowAds())
                {
                    DependencyService.Get<IAd>().LoadInterstitialAd();
                }

                if (!App.HasBoughtPremium)
                {
                    DependencyService.Get<IAd>().LoadRewardAd();
                }
            }
        }
    }
}
