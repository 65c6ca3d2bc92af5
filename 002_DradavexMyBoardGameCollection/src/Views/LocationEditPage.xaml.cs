/*
 * Editing page for a location, which passes the shared edit-page base class the location view
 * model and location model types.
 */
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LocationEditPage : EditContentPage
	{
		/// <summary>
		/// Gives the base class the AdContent layout from this page's markup.
		/// </summary>
		public override StackLayout AdLayout => AdContent;
        public LocationEditPage ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            // Passes binding-context changes to the base helper, typed for this page.
            OnBindingContextChanged<LocationEditViewModel, Models.User.Location>();
        }
    }
}
