/*
 * Code-behind for a popup page whose layout is defined in XAML and compiled at build time.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedPopupPage
        : BasePopupPage
    {
        public RecommendedPopupPage()
        {
            // Loads the XAML-declared controls; named elements are not set before this call.
            InitializeComponent();
        }
    }
}
