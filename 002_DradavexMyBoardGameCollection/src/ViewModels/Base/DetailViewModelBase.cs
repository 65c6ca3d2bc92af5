using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    /// <summary>
    /// The base class for detail-pages.
    /// Will handle showing an advertisement when the page is navigated to.
    /// </summary>
    public class DetailViewModelBase : ViewModelBase
    {
        public DetailViewModelBase(INavigationService navigationService, IEventAggregator eventAggregator = null, IUserDialogs userDialogs = null)
            : base(navigationService, eventAggregator, userDialogs)
        { }

        /// <summary>
        /// Each navigation to a detail page asks for a full-screen ad after the base handling has
        /// run.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            Helper.LogDebug("Showing full screen ad.");
            App.Ads.ShowInterstitial(AdDirector.AdType.Detail, null);
        }
    }
}
