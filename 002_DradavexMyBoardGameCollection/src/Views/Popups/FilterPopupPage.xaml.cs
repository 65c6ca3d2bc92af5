/*
 * Code-behind for a popup page built on the shared base popup page, with its XAML compiled.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPopupPage : BasePopupPage
    {
        public FilterPopupPage()
        {
            // Loads the XAML-declared controls into this page, which must happen before any of
            // them are used.
            InitializeComponent();
        }
    }
}
