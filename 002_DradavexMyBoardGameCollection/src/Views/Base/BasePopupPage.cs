using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace Dradavex.MyBoardGameCollection.Views.Base
{
    /// <summary>
    /// Base for all popup pages.
    /// </summary>
    public class BasePopupPage : PopupPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BasePopupPage"/> class.
        /// </summary>
        public BasePopupPage()
        {
            // Same keyboard resize behaviour as content pages so popup inputs stay visible.
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            Visual = VisualMarker.Material;
            // Tapping outside the popup dismisses it.
            CloseWhenBackgroundIsClicked = true;
        }
    }
}
