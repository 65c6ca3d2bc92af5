/*
 * Code-behind for a popup page whose layout is declared in XAML, compiled at build time.
 */
using Rg.Plugins.Popup.Pages;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiSelectPopupPage : BasePopupPage
    {
        public MultiSelectPopupPage() 
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
