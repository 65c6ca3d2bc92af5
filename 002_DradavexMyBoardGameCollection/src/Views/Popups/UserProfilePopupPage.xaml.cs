/*
 * Code-behind for a popup page built on BasePopupPage, with its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePopupPage : Base.BasePopupPage
    {
        public UserProfilePopupPage()
        {
            // Loads the XAML-declared elements; without it the page shows nothing.
            InitializeComponent();
        }
    }
}
