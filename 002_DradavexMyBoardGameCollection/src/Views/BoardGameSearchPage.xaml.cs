/*
 * Drives a search page: it builds the XAML layout, hands its ad container to the base page, and
 * turns tab selections into commands on its view model. Once a view model is bound, platforms
 * other than Android and iOS also get a refresh toolbar item wired to the view model's search
 * command.
 */
using System;
using System.Linq;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using AppResources = Dradavex.MyBoardGameCollection.Resources.AppResources;

namespace Dradavex.MyBoardGameCollection.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameSearchPage : BaseContentPage
	{
		public override StackLayout AdLayout => AdContent;

		public BoardGameSearchPage ()
		{
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // The failure is logged and then rethrown, so a layout error still stops the page
                // from being built.
                ex.LogDebug();
                throw;
            }

            On<iOS>().SetUseSafeArea(true);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BoardGameSearchViewModel vm = BindingContext as BoardGameSearchViewModel;
            // The empty-toolbar check keeps repeated binding-context changes from adding a second
            // refresh item.
            if (vm != null && ToolbarItems.Count == 0 &&
                Device.RuntimePlatform != Device.Android && Device.RuntimePlatform != Device.iOS)
                ToolbarItems.Add(
                    new GlyphToolbarItem(AppResources.Refresh?.ToUpperInvariant(), "\uf450", vm.SearchCommand));
        }

        private void SfTabView_SelectionChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
            BoardGameSearchViewModel vm = BindingContext as BoardGameSearchViewModel;
            // Tab positions map in order to search, popular, best and top played; any other index,
            // or a missing view model, does nothing.
            if (vm != null)
                switch (e.Index)
                {
                    case 0:
                        vm.ShowSearchCommand.Execute(null);
                        break;

                    case 1:
                        vm.ShowPopularCommand.Execute(null);
                        break;

                    case 2:
                        vm.ShowBestCommand.Execute(null);
                        break;

                    case 3:
                        vm.ShowTopPlayedCommand.Execute(null);
                        break;
                }
        }
    }
}
