/*
 * Code-behind for a statistics popup that only loads its compiled XAML layout when constructed.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatisticsPopupPage : BasePopupPage
    {
        public StatisticsPopupPage()
        {
            // Builds the XAML-declared elements; named controls are null until this runs.
            this.InitializeComponent();
        }
    }
}
