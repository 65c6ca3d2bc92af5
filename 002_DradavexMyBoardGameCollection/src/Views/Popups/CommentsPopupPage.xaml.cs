/*
 * A popup page whose layout is declared in XAML, compiled at build time, and whose behavior comes
 * from BasePopupPage.
 */
using Prism.AppModel;
using Prism.Events;
using Prism.Navigation;
using Prism.Ioc;
using Dradavex.MyBoardGameCollection.Views.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentsPopupPage : BasePopupPage
    {
        public CommentsPopupPage()
        {
            // Builds the XAML-declared controls; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
