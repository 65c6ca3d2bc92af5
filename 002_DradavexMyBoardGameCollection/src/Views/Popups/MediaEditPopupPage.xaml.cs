/*
 * Code-behind for a popup page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaEditPopupPage : Base.BasePopupPage
    {
        public MediaEditPopupPage()
        {
            // Builds the XAML-declared controls; without this call the page shows no content.
            InitializeComponent();
        }
    }
}
