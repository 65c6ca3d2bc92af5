/*
 * Code-behind for a popup page whose constructor only builds the content declared in its XAML.
 */
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoanPopupPage : Dradavex.MyBoardGameCollection.Views.Base.BasePopupPage
    {
        public LoanPopupPage()
        {
            // Creates the XAML-declared elements, which are compiled at build time.
            InitializeComponent();
        }
    }
}
