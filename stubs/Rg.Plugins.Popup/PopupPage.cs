// Stand-in for Rg.Plugins.Popup (not served on NuGet): a popup page shown on top of everything through PopupNavigation.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        // A tap outside the popup's content: closes the page when OnBackgroundClicked says so.
        public Task SendBackgroundClick()
        {
            return OnBackgroundClicked() ? PopupNavigation.Instance.RemovePageAsync(this) : Task.CompletedTask;
        }

        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        // false: the back press is not handled by the page, so the popup is closed.
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    internal class AnimationsNamespace
    {
    }
}
