/*
 * Popup page built on BasePopupPage, with its layout compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dradavex.MyBoardGameCollection.Views.Base;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideosPopupPage : BasePopupPage
    {
        public VideosPopupPage()
        {
            // Builds the XAML-declared controls, so named elements are usable only after this
            // call.
            InitializeComponent();
        }
    }
}
