/*
 * Play session edit page: renders players with a custom template and gives its view model an
 * after-load action tied to the item's new flag and delete command.
 */
using Dradavex.MyBoardGameCollection.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaySessionEditPage : Views.Base.EditContentPage
    {
        public override StackLayout AdLayout { get { return AdContent; } }
        
        public PlaySessionEditPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates playersLayout.
            BindableLayout.SetItemTemplate(playersLayout, new DataTemplate(CreatePlayerView));
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            PlaySessionEditViewModel vm = BindingContext as PlaySessionEditViewModel;

            if (vm == null)
            {
                return;
            }

            // An action already set is kept, not replaced.
            if (vm.OnAfterDataLoad != null)
            {
                return;
            }

            // IsNew is read when the lambda runs, not now.
            vm.OnAfterDataLoad = GetAfterDataLoadAction(() => vm.Item.IsNew, vm.DeleteCommand);
        }
    }
}
