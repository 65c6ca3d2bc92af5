/*
 * Builds the search screen in code: a search bar, a paged, pull-to-refresh result list, help
 * buttons, history and an ad area, each bound by name to view model properties and commands.
 */
using Prism.Behaviors;
using Dradavex.MyBoardGameCollection.ViewCells;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameSearchPage : BaseContentPage
    {
        public BoardGameSearchPage()
        {
            InitializeComponent();

            // Keeps the content clear of iOS notches and home indicators.
            On<iOS>().SetUseSafeArea(true);
        }

        private void InitializeComponent()
        {
            var searchActivity = new ActivityIndicator();
            searchActivity.SetBinding(ActivityIndicator.IsRunningProperty, nameof(BoardGameSearchViewModel.IsSearchActive));

            searchEntry = new Entry { ReturnType = ReturnType.Search, HorizontalOptions = LayoutOptions.FillAndExpand };
            searchEntry.SetBinding(Entry.TextProperty, nameof(BoardGameSearchViewModel.SearchQuery), BindingMode.TwoWay);
            searchEntry.SetBinding(Entry.ReturnCommandProperty, nameof(BoardGameSearchViewModel.SearchCommand));

            var searchButton = new Button { Text = "Search" };
            searchButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.SearchCommand));

            var clearButton = new Button { Text = "Clear" };
            clearButton.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.HasSearch));
            clearButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.ClearSearchCommand));

            var filterButton = new Button { Text = "Filter" };
            filterButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.ShowFilterCommand));

            var barcodeButton = new Button { Text = "Scan" };
            barcodeButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.BarcodeCommand));

            var advancedFilterTap = new TapGestureRecognizer();
            advancedFilterTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BoardGameSearchViewModel.ShowFilterCommand));

            var advancedFilterLabel = new Label();
            advancedFilterLabel.GestureRecognizers.Add(advancedFilterTap);
            advancedFilterLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.HasAdvancedSearch));
            advancedFilterLabel.SetBinding(Label.TextProperty, nameof(BoardGameSearchViewModel.AdvancedFilterAsString));

            var itemTappedBehavior = new EventToCommandBehavior { EventName = nameof(ListView.ItemTapped) };
            itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BoardGameSearchViewModel.ItemTappedCommand));

            var loadMoreBehavior = new EventToCommandBehavior { EventName = nameof(ListView.ItemAppearing), EventArgsParameterPath = "Item" };
            loadMoreBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BoardGameSearchViewModel.LoadMoreCommand));

            var resultList = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new SearchBoardGameViewCell();
                    cell.SetBinding(BindingContextProperty, ".", BindingMode.TwoWay);
                    return cell;
                })
            };
            resultList.SetBinding(ListView.IsRefreshingProperty, nameof(BoardGameSearchViewModel.IsRefreshing), BindingMode.TwoWay);
            resultList.SetBinding(ListView.RefreshCommandProperty, nameof(BoardGameSearchViewModel.RefreshCommand));
            resultList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(BoardGameSearchViewModel.Items));
            resultList.SetBinding(ListView.SelectedItemProperty, nameof(BoardGameSearchViewModel.SelectedItem), BindingMode.TwoWay);
            resultList.Behaviors.Add(itemTappedBehavior);
            resultList.Behaviors.Add(loadMoreBehavior);

            var goToBoardGameGeekButton = new Button { Text = "Open BoardGameGeek" };
            goToBoardGameGeekButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.GoToBoardGameGeekCommand));

            var syncFromBoardGameGeekButton = new Button { Text = "Sync from BoardGameGeek" };
            syncFromBoardGameGeekButton.SetBinding(Button.CommandProperty, nameof(BoardGameSearchViewModel.SyncFromBoardGameGeekCommand));

            var highlightedGameTap = new TapGestureRecognizer();
            highlightedGameTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(BoardGameSearchViewModel.HighlightedGameSelectedCommand));

            var highlightedGameLabel = new Label { Text = "Highlighted games" };
            highlightedGameLabel.GestureRecognizers.Add(highlightedGameTap);

            var helpText = new StackLayout
            {
                Children = { goToBoardGameGeekButton, syncFromBoardGameGeekButton, highlightedGameLabel }
            };
            helpText.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.ShowHelpText));

            var historyIcon = new Label { Text = "History" };
            historyIcon.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.ShowHistoryIcon));

            var historyItemSelectedBehavior = new EventToCommandBehavior { EventName = nameof(ListView.ItemSelected) };
            historyItemSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(BoardGameSearchViewModel.HistoryItemSelectedCommand));

            var historyList = new ListView();
            historyList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(BoardGameSearchViewModel.HistoryItems));
            historyList.Behaviors.Add(historyItemSelectedBehavior);
            historyList.SetBinding(ListView.SelectedItemProperty, nameof(BoardGameSearchViewModel.SelectedHistoryItem), BindingMode.TwoWay);
            historyList.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.ShowHistoryIcon));

            var noResultsLabel = new Label { Text = "No results" };
            noResultsLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(BoardGameSearchViewModel.ShowNoResults));

            AdContent = new StackLayout();

            Content = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { searchEntry, searchActivity, searchButton, clearButton, filterButton, barcodeButton }
                    },
                    advancedFilterLabel,
                    resultList,
                    helpText,
                    historyIcon,
                    historyList,
                    noResultsLabel,
                    AdContent
                }
            };
        }
    }
}
