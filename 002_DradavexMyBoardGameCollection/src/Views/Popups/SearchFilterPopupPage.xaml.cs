/*
 * Code-behind for a XAML popup page that inherits BasePopupPage and adds no behaviour of its own.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchFilterPopupPage : BasePopupPage
    {
        public SearchFilterPopupPage()
        {
            // Builds the controls declared in the page's XAML, so they exist before the page is
            // shown.
            InitializeComponent();
        }
    }
}
