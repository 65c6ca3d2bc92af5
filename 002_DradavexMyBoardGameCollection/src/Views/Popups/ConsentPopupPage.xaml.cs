/*
 * Popup page based on BasePopupPage, with its markup compiled ahead of time and loaded at
 * construction.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsentPopupPage : BasePopupPage
    {
        /// <summary>
        /// InitializeComponent must run first so elements declared in the XAML exist.
        /// </summary>
        public ConsentPopupPage() => InitializeComponent();
    }
}
