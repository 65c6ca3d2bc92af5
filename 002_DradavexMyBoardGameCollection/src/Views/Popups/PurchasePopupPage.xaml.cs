/*
 * Code-behind for a popup page built on BasePopupPage, with its XAML compiled at build time.
 */
using System.CodeDom.Compiler;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchasePopupPage : BasePopupPage
    {
        public PurchasePopupPage()
        {
            // Builds the XAML-declared elements, so they exist only after this call returns.
            InitializeComponent();
        }
    }
}
