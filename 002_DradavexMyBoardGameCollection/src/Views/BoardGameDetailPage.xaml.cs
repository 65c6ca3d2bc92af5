using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameDetailPage : BaseContentPage
    {
        public override StackLayout AdLayout { get { return this.AdContent; } }

        public BoardGameDetailPage()
        {
            this.InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var vm = this.BindingContext as BoardGameDetailViewModel;
            // The callback is installed only once per view model, so rebinding the same view model
            // does not stack handlers; a callback already set by another page is kept.
            if (vm != null && vm.OnAfterDataLoad == null)
            {
                // The callback may run off the UI thread once loading finishes, and the button,
                // toolbar and navigation bar changes must run on the main thread.
                vm.OnAfterDataLoad = () => MainThread.BeginInvokeOnMainThread(() =>
                {
                    this.fab.IsVisible = ((Device.RuntimePlatform == "Android") && !vm.FromCloud);
                    // iOS keeps its bar.
                    if (Device.RuntimePlatform != "iOS")
                    {
                        NavigationPage.SetHasNavigationBar(this, !(vm.FromCloud));
                    }
                    // The count check keeps repeated loads from adding duplicate toolbar items;
                    // new or cloud games get no edit or delete actions.
                    if (!vm.FromCloud && this.ToolbarItems.Count == 0 && vm.Item != null && !vm.Item.IsNew)
                    {
                        if (Device.RuntimePlatform != "Android")
                        {
                            // Android edits through the floating button instead of a toolbar item.
                            this.ToolbarItems.Add(new GlyphToolbarItem(string.Format(AppResources.Edit?.ToUpperInvariant(), "").Trim(), "\uF3EB", vm.EditCommand, null));
                            this.fab.IsVisible = false;
                        }
                        else
                        {
                            this.fab.IsVisible = (vm.FromCloud == false);
                        }
                        this.ToolbarItems.Add(new GlyphToolbarItem(AppResources.Delete?.ToUpperInvariant(), "\u559D", vm.DeleteCommand, null));
                    }
                });
            }
        }
    }
}
