/*
 * Drives the board game list screen. It loads the games of the chosen collection from the data
 * repository and keeps the loaded rows in step with save, delete, invalidation and sync events
 * from the event aggregator. It also offers commands to pick a random game, export to CSV, share a
 * link, switch collection, filter, sort and add a game. Filter is the state nearly every member
 * reads: while it is null, GetItems returns null and OnNavigatedTo builds it from the saved
 * collection. After changing Filter or SortBy, most actions set IsRefreshing to true or call a
 * refresh rather than querying directly.
 */
using Acr.UserDialogs;
using Dotmim.Sync.Enumerations;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Helpers;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.Objects.Enumerations;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGames;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;
using Xamarin.Essentials;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class BoardGameListViewModel : ListViewModel<BoardGameForList>, ITitle
    {
        /// <summary>
        /// Called by OnItemCountUpdated with the current Title; it may stay null.
        /// </summary>
        public Action<string> OnTitleUpdated { get; set; }

        public string Title
        {
            get
            {
                // With no rows the title is just the collection name, without a count.
                if (Items == null || Items.Count == 0)
                {
                    // Falls back to the MyGames resource and then to an empty string when no
                    // collection is known.
                    return Filter?.Collection?.Name ?? AppResources.MyGames ?? "";
                }

                // Example: collection "Shelf" with 10 rows, 3 of which have a ParentGameId, gives
                // "Shelf (7)" when expansions are ignored and "Shelf (10)" otherwise.
                if (AppSettings.IgnoreExpansionsForTotalCount)
                {
                    return $"{Filter?.Collection?.Name ?? AppResources.MyGames} ({Items.Where(x => string.IsNullOrEmpty(x.ParentGameId)).Count()})";
                }
                
                return $"{Filter?.Collection?.Name ?? AppResources.MyGames} ({Items?.Count ?? 0})";
            }
        }

        public SortBy SortBy
        {
            get { return GetValue<SortBy>(); }
            set { SetValue(value); }
        }

        public string FilterName
        {
            get
            {
                return Filter?.Name;
            }
            set
            {
                // Creates a filter on demand so a name can be typed before any collection is
                // chosen. The setter raises only HasFilter and starts no reload.
                Filter ??= new BoardGameFilter();
                Filter.Name = value;
                RaisePropertyChanged(nameof(HasFilter));
            }
        }

        public BoardGameFilter Filter
        {
            get { return GetValue<BoardGameFilter>(); }
            set
            {
                // HasFilter, HasAdvancedFilter and FilterAsString read Filter, so each is
                // re-raised whenever it is replaced.
                SetValue(value);
                RaisePropertyChanged(nameof(FilterAsString));
                RaisePropertyChanged(nameof(HasFilter));
                RaisePropertyChanged(nameof(HasAdvancedFilter));
            }
        }

        public bool HasFilter { get => Filter?.HasFilter ?? false; }

        public bool HasAdvancedFilter { get => Filter?.HasAdvancedFilter ?? false; }

        public string FilterAsString { get => Filter?.ToString(); }

        public ICommand PickRandomCommand
        {
            get { return GetCommand(async () => await PickRandom()); }
        }

        public ICommand ExportCommand
        {
            get { return GetCommand(async () => await Export()); }
        }

        public ICommand ShareCommand
        {
            get { return GetCommand(async () => await Share()); }
        }

        public ICommand SelectCollectionCommand
        {
            get { return GetCommand(async () => await SelectCollection()); }
        }

        public ICommand OpenFilterCommand
        {
            get { return GetCommand(async () => await OpenFilter()); }
        }

        public ICommand OpenSortCommand
        {
            get { return GetCommand(() => OpenSort()); }
        }

        public ICommand ClearFilterCommand
        {
            get { return GetCommand(ClearFilter); }
        }

        public BoardGameListViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
            // Each subscription here must have a matching unsubscription with the same handler in
            // DisposeViewModel, or the disposed instance keeps receiving events.
            SubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameSaved);
            SubscribeEvent<BoardGameDeletedEvent, string>(OnBoardGameDeleted);
            SubscribeEvent<BoardGameListInvalidatedEvent>(OnListInvalidated);
            SubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
            SubscribeEvent<SyncBoardGameChangesEvent>(OnSyncChangesBoardGame);
            // After the base finishes adding items, a "REFRESH" message is sent through
            // MessagingCenter with this view model as sender.
            this.OnAddItemsEnd = () => Xamarin.Forms.MessagingCenter.Send(this, "REFRESH");
        }

        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameSaved);
            UnsubscribeEvent<BoardGameDeletedEvent, string>(OnBoardGameDeleted);
            UnsubscribeEvent<BoardGameListInvalidatedEvent>(OnListInvalidated);
            UnsubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
            UnsubscribeEvent<SyncBoardGameChangesEvent>(OnSyncChangesBoardGame);
        }

        public bool CanFastJump()
        {
            // Returns whatever the reward tracker reports for the FastJump premium action. The
            // callback does nothing, so only the boolean matters.
            return App.RewardTracker.DoPremiumAction(Objects.Enumerations.PremiumActions.FastJump, NavigationService, () =>
            {
                return;
            });
        }

        private async void OnBoardGameSaved(BoardGame item)
        {
            // Saves are ignored until a collection is selected, because the list only ever shows
            // one collection.
            if (Filter?.Collection == null)
            {
                return;
            }

            var localItem = GetItem(item);

            if (localItem != null)
            {
                // The game moved to another collection, so its row is removed instead of updated.
                if (Filter.Collection.Id != item.CollectionId)
                {
                    DeleteItem(item.Id);
                    return;
                }
                else
                {
                    // Tags come from the stored list row and not from the saved BoardGame.
                    var storedListItem = await DataRepository.GetBoardGameForListById(item.Id);
                    
                    localItem.Name = item.Name;
                    localItem.IsDigital = item.IsDigital;
                    localItem.IsFavorite = item.IsFavorite;
                    // The thumbnail is preferred for list rows; the full image is used only when
                    // no thumbnail exists.
                    localItem.ImageUrl = item.ImageUrlThumb ?? item.ImageUrl;
                    localItem.PublishedYear = item.PublishedYear;
                    localItem.AveragePlayTimeInMinutesLow = item.AveragePlayTimeInMinutesLow;
                    localItem.AveragePlayTimeInMinutesHigh = item.AveragePlayTimeInMinutesHigh;
                    localItem.NumberOfPlayersMinimum = item.NumberOfPlayersMinimum;
                    localItem.NumberOfPlayersMaximum = item.NumberOfPlayersMaximum;
                    localItem.MinimumAge = item.MinimumAge;
                    localItem.ScoreInPercentage = item.ScoreInPercent;
                    localItem.Weight_x1000 = item.Weight_x1000;
                    localItem.ParentGameId = item.ParentGameId;
                    localItem.Edition = item.Edition;
                    localItem.IsExpansion = !string.IsNullOrEmpty(item.ParentGameId);
                    // Reset first and then recomputed below, so a game that lost its parent is no
                    // longer drawn indented.
                    localItem.IsBelowParentInList = false;
                    localItem.Tags = storedListItem.Tags;

                    if (localItem.IsExpansion && this.SortBy == SortBy.Default)
                    {
                        // Walks upward from the row past rows that have a ParentGameId. Example:
                        // rows [A, A1, A2] with A1 and A2 expansions of A; saving A2 steps from
                        // index 2 to 1 to 0, stops at A, and A2 is indented because A's Id
                        // matches. Stepping stops at index 0 even when that row is itself an
                        // expansion.
                        var parentIndex = Items.IndexOf(localItem);
                        while (parentIndex > 0 && !string.IsNullOrEmpty(Items[parentIndex].ParentGameId))
                        {
                            parentIndex--;
                        }

                        if (parentIndex >= 0 && Items[parentIndex].Id == localItem.ParentGameId)
                        {
                            localItem.IsBelowParentInList = true;
                        }
                    }

                    // Lets the row view redraw, since the row object is updated in place and not
                    // replaced.
                    localItem.UpdateView?.Invoke();
                }
            }
            else
            {
                // An unknown game, for example a newly added one, triggers a forced full refresh
                // that includes a cloud sync.
                await Refresh(true);
            }
        }

        private void OnBoardGameDeleted(string boardgameId)
        {
            DeleteItem(boardgameId);
        }

        private void OnDatabaseRefresh()
        {
            // Clearing the filter and rows makes the next OnNavigatedTo rebuild the filter from
            // the saved collection.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                this.Filter = null;
                this.Items?.Clear();
            });
        }

        private void OnListInvalidated()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // Calls the base refresh directly, so this class's override is bypassed and no
                // cloud sync is started. The returned task is not awaited.
                base.Refresh(false).ConfigureAwait(false);
            });
        }

        private void OnSyncChangesBoardGame()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // Forced reload of rows after sync results. It also uses the base method, so it
                // does not start another sync.
                base.Refresh(true).ConfigureAwait(false);
                
                Helper.LogDebug($"Boardgame refresh because of sync results");
            });
        }

        private async Task PickRandom()
        {
            if (Items == null || Items.Count == 0)
            {
                return;
            }

            // Goes through the same navigation as tapping a row.
            await OnItemSelected(Items.ChooseItem());
        }

        private async Task Share()
        {
            // Share links need cloud sync; without it only an info popup is shown.
            if (!await CloudSyncManager.IsSyncEnabled())
            {
                ShowInfoPopup(null, Resources.AppResources.SharingNotPossible);
                return;
            }

            var shareUrl = await CleverGamerHelper.GetShareLink();
            // The generated link is included in the tracked event.
            TrackEvent("BoardgameList.Share", new System.Collections.Generic.Dictionary<string, string> { { "share-link", shareUrl } });

            // On UWP the link is opened in the browser instead of the platform share sheet.
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP)
            {
                await Helper.OpenBrowser(shareUrl);
            }
            else
            {
                await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
                {
                    Subject = $"My Board Game Collection: {AppResources.MyGames}",
                    Text = string.Format(AppResources.ShareMyUrlDescription, shareUrl)
                }
                );
            }
        }

        private async Task Export()
        {
            if (!await this.CheckPermissionAsync<Permissions.StorageWrite>())
            {
                return;
            }

            // The current filter text is passed to the filename prompt; a cancelled or empty
            // answer ends the export.
            var filename = await CsvHelper.AskForFilename(UserDialogs, FilterAsString);

            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            var progressDialog = UserDialogs.Progress(new Acr.UserDialogs.ProgressDialogConfig { Title = Helper.GetTranslationText("Export") });

            // StartNew with an async lambda yields a nested task. Awaiting it waits only until the
            // lambda reaches its first await, so the export and the toast finish after Export has
            // returned.
            await Task.Factory.StartNew(async () =>
            {
                // Exports the rows currently loaded in Items, which already reflect the active
                // filter and sort.
                var message = await CsvHelper.StartExportForBoardGameList(Items, filename, progressDialog);

                if (!string.IsNullOrEmpty(message))
                {
                    ShowToast(message, ToastPosition.Bottom);
                }
            }, TaskCreationOptions.LongRunning);
        }

        protected override void OnItemCountUpdated()
        {
            base.OnItemCountUpdated();

            Helper.LogDebug($"TITLE: {this.Title}");
            // The title carries the count, so it is pushed to listeners every time the base
            // reports a count change.
            this.OnTitleUpdated?.Invoke(this.Title);
            RaisePropertyChanged(nameof(ItemCount));
        }

        protected override async Task OnItemSelected(BoardGameForList item = null)
        {
            // A null argument means the call came from a row tap, so the selected row is used;
            // PickRandom passes its own item.
            if (item == null)
            {
                item = SelectedItem;
            }

            if (item == null)
            {
                return;
            }

            Helper.StartStopwatch();
            await this.NavigateToAsync(Pages.BoardGame, new NavigationParameters
            {
                { "id", item.Id },
                { "name", item.Name },
                { "year", item.PublishedYear }
            });

            // Clears the selection on the main thread after navigation, so the row does not stay
            // shown as selected.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => SelectedItem = null);
        }

        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // A "filter" parameter comes back from the filter popup. It is applied only when a
            // filter already exists and differs; when Filter is null the parameter is ignored.
            if (this.HasParameterValue(parameters, "filter", out BoardGameFilter value))
            {
                if (Filter != null && !Filter.IsEqual(value))
                {
                    Filter = value;
                    IsRefreshing = true;
                }

                return;
            }

            if (Filter == null)
            {
                // No saved collection yet, so the user is asked to pick one before anything loads.
                if (AppSettings.SelectedCollectionId == null)
                {
                    await SelectCollection();
                    return;
                }

                Filter = new BoardGameFilter { Collection = await GetActiveCollection(AppSettings.SelectedCollectionId) };

                // GetActiveCollection may fall back to a different collection, so the saved Id is
                // overwritten with the one actually used.
                AppSettings.SelectedCollectionId = Filter.Collection?.Id;
                IsRefreshing = true;
                return;
            }

            // Returning to an already set-up page only republishes the title and count.
            OnItemCountUpdated();
        }

        private async Task<List<CollectionForList>> GetCollections()
        {
            var collections = await DataRepository.GetCollectionsWithBoardGamesAsync();

            if (collections == null || collections.Count == 0)
            {
                // With no collections, a default one is created and the lookup runs again.
                await DataRepository.CreateDefaultCollection();
                return await GetCollections();
            }

            // Adds one extra entry that stands for games whose collection Id is not among the
            // listed collections.
            if (await DataRepository.HasBoardGamesWithoutCollectionIds(collections.Select(x => x.Id)))
            {
                collections.Add(
                    new CollectionForList()
                    {
                        Name = "? ? ? ?",
                        Id = "?"
                    }
                );
            }

            return collections;
        }

        private async Task<CollectionForList> GetActiveCollection(string collectionId)
        {
            // Tries three steps in turn: the requested Id, then any collection, then a newly
            // created default collection.
            await DataRepository.EnsureUniqueCollectionNamesAsync();

            CollectionForList collection = null;

            if (!string.IsNullOrEmpty(collectionId))
            {
                collection = await DataRepository.GetFirstOrDefaultAsync<Collection, CollectionForList>(x => new CollectionForList()
                {
                    Id = x.Id,
                    Name = x.Name
                }, x => x.Id == collectionId);
            }

            if (collection == null)
            {
                collection = await DataRepository.GetFirstOrDefaultAsync<Collection, CollectionForList>(x => new CollectionForList()
                {
                    Id = x.Id,
                    Name = x.Name
                });
            }

            if (collection == null)
            {
                await DataRepository.CreateDefaultCollection();
                collection = await DataRepository.GetFirstOrDefaultAsync<Collection, CollectionForList>(x => new CollectionForList()
                {
                    Id = x.Id,
                    Name = x.Name
                });
            }

            return collection;
        }

        private async Task SelectCollection()
        {
            var config = new ActionSheetConfig { Options = new List<ActionSheetOption>() };

            foreach (var collection in await GetCollections())
            {
                // Each option captures its own collection. Choosing it keeps any other filter
                // criteria, saves the Id and requests a reload.
                config.Options.Add(new ActionSheetOption(collection.Name, () =>
                {
                    Filter ??= new BoardGameFilter();
                    Filter.Collection = collection;
                    AppSettings.SelectedCollectionId = collection?.Id;
                    IsRefreshing = true;
                }));
            }

            UserDialogs.ActionSheet(config);
        }

        protected override Task Refresh(bool force = false)
        {
            // Starts a cloud sync without awaiting it, so the list reloads from local data while
            // the sync runs. Its results come back later through SyncBoardGameChangesEvent.
            CloudSyncManager.Sync(EventAggregator, SyncType.Normal, null, force).ConfigureAwait(false);

            return base.Refresh(force);
        }

        protected async override Task<IEnumerable<BoardGameForList>> GetItems()
        {
            var sw = Stopwatch.StartNew();

            try
            {
                if (Filter == null)
                {
                    return null;
                }

                // Rows already loaded are returned unchanged and the repository is not queried.
                if (this.Items != null && this.Items.Any())
                {
                    return this.Items;
                }

                var results = await DataRepository.GetBoardGamesForListByFilter(Filter, SortBy);

                // One pass that tracks the Id of the most recent top-level game. Example: [A, A1
                // of A, B, A2 of A] indents A1, but A2 is only marked as an expansion because its
                // nearest top-level row is B. parentId starts empty, so leading expansions are not
                // indented.
                if (AppSettings.IndentExpansions)
                {
                    var parentId = "";

                    foreach (var result in results)
                    {
                        if (string.IsNullOrEmpty(result.ParentGameId))
                        {
                            parentId = result.Id;
                            result.IsExpansion = false;
                        }

                        else if (string.Equals(parentId, result.ParentGameId))
                        {
                            result.IsExpansion = true;
                            result.IsBelowParentInList = true;
                        }
                        else
                        {
                            result.IsExpansion = true;
                            result.IsBelowParentInList = false;
                        }
                    }
                }

                return results;
            }
            finally
            {
                // Runs in finally, so the time is logged for early returns as well.
                Helper.LogDebug($"GetItems took {sw.ElapsedMilliseconds} ms.");
            }
        }

        private void ClearFilter()
        {
            if (Filter != null)
            {
                // The name is cleared separately from Clear, and FilterName is re-raised so the
                // search box empties.
                Filter.Clear();
                Filter.Name = null;
            }

            RaisePropertyChanged(nameof(HasFilter));
            RaisePropertyChanged(nameof(HasAdvancedFilter));
            RaisePropertyChanged(nameof(FilterName));
            IsRefreshing = true;
        }

        private async Task OpenFilter()
        {
            TrackEvent("BoardgameList.OpenFilterPopup", null);
            var collections = await GetCollections();

            // A clone is sent so edits in the popup leave Filter untouched until the popup returns
            // it through OnNavigatedTo.
            await NavigateToAsync(
                Popup.Filter,
                new NavigationParameters
                {
                    { "collections", collections },
                    { "filter", Filter?.Clone() }
                }
            );
        }

        private void OpenSort()
        {
            TrackEvent("BoardgameList.OpenSortPopup", null);
            Action<SortBy> onSort = (sortBy) =>
            {
                // Sorting is gated as a premium action. On success a forced base refresh reloads
                // the rows without starting a cloud sync.
                App.RewardTracker.DoPremiumAction(Objects.Enumerations.PremiumActions.SortList, NavigationService, () =>
                {
                    this.SortBy = sortBy;
                    base.Refresh(true).ConfigureAwait(false);
                });
            };

            var config = new ActionSheetConfig() { Title = AppResources.SortBy };
            // The sheet offers no Default option, so once another order is chosen the Default-only
            // expansion indentation in OnBoardGameSaved no longer applies.
            config.Options.Add(new ActionSheetOption($"{AppResources.Complexity}{GetAscending()}", null) { Action = () => onSort(SortBy.Complexity_Asc) });
            config.Options.Add(new ActionSheetOption($"{AppResources.Name}{GetAscending()}", null) { Action = () => onSort(SortBy.Name_Asc) });
            config.Options.Add(new ActionSheetOption($"{AppResources.Purchased}{GetDescending()}", null) { Action = () => onSort(SortBy.PurchasedOn_Desc) });
            config.Options.Add(new ActionSheetOption($"{AppResources.Score}{GetDescending()}", null) { Action = () => onSort(SortBy.Score_Desc) });
            config.Options.Add(new ActionSheetOption($"{AppResources.Year}{GetDescending()}", null) { Action = () => onSort(SortBy.Year_Desc) });

            UserDialogs.ActionSheet(config);
        }

        private string GetAscending() => " ↑";

        private string GetDescending() => " ↓";

        protected override async Task Add()
        {
            TrackEvent("BoardgameList.AddCustom", null);
            // A game saved on the edit page returns through BoardGameSavedEvent and, as a row not
            // yet in the list, causes a forced refresh.
            await this.NavigateToAsync(Pages.BoardGameEdit, new NavigationParameters { { "background-color", ResourceHelper.GetHexForColor("FocusColor") } });
        }
    }
}
