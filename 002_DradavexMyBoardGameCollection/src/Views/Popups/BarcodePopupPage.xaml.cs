/*
 * Code-behind for a compiled XAML popup page built on Base.BasePopupPage; it only loads its
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZXing.Net.Mobile.Forms;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarcodePopupPage : Base.BasePopupPage
    {
        public BarcodePopupPage()
        {
            // Builds the controls declared in the XAML; they are null until this runs.
            InitializeComponent();
        }
    }
}
