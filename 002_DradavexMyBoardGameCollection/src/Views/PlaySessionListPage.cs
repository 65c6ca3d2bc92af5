/*
 * Shows play sessions as a list, gives the shared list base page its ad area and floating button,
 * and adds a statistics toolbar button on appearing.
 */
using Prism.Mvvm;
using System;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Helpers;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaySessionListPage : ListContentPage
    {
        public override StackLayout AdLayout => AdContent;
        protected override Refractored.FabControl.FloatingActionButtonView Fab => fab;

        public PlaySessionListPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                // Load failures are logged, then rethrown so the page is still not built.
                Helper.LogDebug(e);
                throw;
            }
        }

        protected override void OnAppearing()
        {
            // Checked before the base call, so a repeat appearance, with the item already added,
            // adds no second statistics item.
            var toolbarEmpty = this.ToolbarItems.Count == 0;
            base.OnAppearing<ViewModels.PlaySessionListViewModel, ViewModels.PlaySessionList.PlaySessionForList>();
            // Needs the play session view model for its stats command.
            if (toolbarEmpty && this.BindingContext is ViewModels.PlaySessionListViewModel viewModel)
                this.ToolbarItems.Add(new GlyphToolbarItem(AppResources.Statistics?.ToUpperInvariant(), "\uF128", viewModel.ShowStatsCommand));
        }
    }
}
