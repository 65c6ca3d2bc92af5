/*
 * Records the user's consent and offers a page with more information. Yes stores the consent both
 * in persisted preferences and in App.ConsentGiven for the running app, then closes; MoreInfo
 * opens a web page in the browser.
 */
using System.Windows.Input;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class ConsentPopupViewModel : ViewModelBase
    {
        public ICommand YesCommand => GetCommand(async () =>
        {
            Xamarin.Essentials.Preferences.Set("consent-given", true);
            App.ConsentGiven = true;
            await Close();
        });
        public ICommand MoreInfoCommand => GetCommand(async () => await Helper.OpenBrowser(@"http://www.dradavex.example/index.php/my-board-game-collection-eula/"));

        public ConsentPopupViewModel(INavigationService navigationService) : base(navigationService) { }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
        }
    }
}
