/*
 * Code-behind for a popup page derived from BasePopupPage, whose XAML is compiled at build time.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextPopupPage : Views.Base.BasePopupPage
    {
        public TextPopupPage ()
        {
            // Builds the controls declared in the page's XAML, so it must run before any of them
            // are used.
            InitializeComponent ();
        }
    }
}
