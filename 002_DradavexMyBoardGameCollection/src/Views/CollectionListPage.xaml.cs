/*
 * Supplies the shared list page base with this page's ad layout and floating action button, and on
 * appearing passes it the collection view model and list item types.
 */
namespace Dradavex.MyBoardGameCollection.Views {

[global::Xamarin.Forms.Xaml.XamlCompilation (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
public partial class CollectionListPage : global::Dradavex.MyBoardGameCollection.Views.Base.ListContentPage {
	public override global::Xamarin.Forms.StackLayout AdLayout {
		get { return AdContent; }
	}

	protected override global::Refractored.FabControl.FloatingActionButtonView Fab {
		get { return fab; }
	}

	public CollectionListPage ()
	{
		InitializeComponent ();
	}

	protected override void OnAppearing ()
	{
		// Passes the view model type and the item type shown in the list to the base class's
		// generic appearing handler.
		this.OnAppearing<global::Dradavex.MyBoardGameCollection.ViewModels.CollectionListViewModel, global::Dradavex.MyBoardGameCollection.ViewModels.CollectionList.CollectionForList> ();
	}
}

}
