/*
 * Code-behind for a XAML person list page that gives its base list page the ad area and floating
 * button, then hands appearing logic to the base.
 */
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.PersonList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonListPage : Base.ListContentPage
    {
        /// <summary>
        /// AdContent and fab are elements named in the page's XAML, exposed so the base class can
        /// reach them.
        /// </summary>
        public override Xamarin.Forms.StackLayout? AdLayout => AdContent;
        protected override Refractored.FabControl.FloatingActionButtonView Fab => fab;

        public PersonListPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // The type arguments tell the base page which view model and list item type to use.
            OnAppearing<PersonListViewModel, PersonForList>();
        }
    }
}
