/*
 * Code-behind for a popup page that derives from BasePopupPage and has its XAML compiled at build
 * time.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MediaListPopupPage : BasePopupPage
    {
        public MediaListPopupPage()
        {
            // Builds the controls declared in the page's XAML, so they exist before anything uses
            // them.
            InitializeComponent();
        }
    }
}
