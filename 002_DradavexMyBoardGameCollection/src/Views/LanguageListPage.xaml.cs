/*
 * Shows the language list page, handing its base list page the XAML ad layout and floating button
 * and, on appearing, the language view model and item types.
 */
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.LanguageList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageListPage : Base.ListContentPage
    {
        public override StackLayout AdLayout => AdContent;
        protected override Refractored.FabControl.FloatingActionButtonView Fab => fab;

        public LanguageListPage()
        {
            // Creates AdContent and fab from the XAML, so both overrides above return null until
            // this runs.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing<LanguageListViewModel, LanguageForList>();
        }
    }
}
