/*
 * Loads the XAML-defined page, exposes its AdContent layout as the ad area, and passes
 * binding-context changes to the base class.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonEditPage : EditContentPage {
        public override StackLayout AdLayout => AdContent;
        public PersonEditPage() {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged() {
            // The type arguments name the person edit view model and the Person model for the base
            // handler.
            OnBindingContextChanged<ViewModels.PersonEditViewModel, Models.User.Person>();
        }
    }
}
