/*
 * Shows play sessions grouped by the long date string of their played-on date, with the count in
 * the title, and keeps the list current. Refresh runs a cloud sync and then the base refresh,
 * whose grouped items come from GetGroupedItems, which reads sessions filtered by FilterOn and
 * buckets them per day. Events update the list in place: a saved session is read back with its
 * players and added or updated, a deleted one is removed by id, and database refresh or sync
 * events reload everything on the main thread. Subscriptions made in InitializeViewModel are
 * removed in DisposeViewModel.
 */
using Microsoft.AppCenter.Crashes;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Dotmim.Sync.Enumerations;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Models.HelperModels;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;
using Xamarin.Forms;
using Resources = Dradavex.MyBoardGameCollection.Resources.AppResources;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class PlaySessionListViewModel : ListViewModel<PlaySessionForList>, ITitle
    {
        #region callbacks
        public Action<string> OnTitleUpdated { get; set; }
        #endregion

        #region vars + variable wrappers
        /// <summary>
        /// Each FilterOn change calls Execute on this, and its action sets IsRefreshing.
        /// </summary>
        private DelayedAction _delayedRefresh;

        protected override string EditPage => Pages.PlaySessionEdit;
        public string Title
        {
            // Example: twelve loaded items give the resource text followed by " (12)"; a null
            // Items shows 0.
            get { return Resources.AppResources.PlaySessions + $" ({Items?.Count ?? 0})"; }
        }

        public ICommand ShowStatsCommand => GetCommand(async () =>
        {
            await ShowStats();
        });
        #endregion


        #region Input Properties
        public string FilterOn
        {
            get { return GetValue<string>(); }
            set { SetValue(value); _delayedRefresh.Execute(); }
        }
        #endregion

        #region constructor
        public PlaySessionListViewModel(
            INavigationService navigationService, IEventAggregator eventAggregator, IUserDialogs userDialog,
            DataRepository dataRepository)
            : base(navigationService, dataRepository, eventAggregator, userDialog)
        {
            _delayedRefresh = new DelayedAction(() => { IsRefreshing = true; } );

            IsGrouped = true;

            // After items are added the title is raised and passed to OnTitleUpdated, so a host
            // can show the new count.
            OnAddItemsEnd = () =>
            {
                RaisePropertyChanged(nameof(Title));
                OnTitleUpdated?.Invoke(Title);
            };
        }
        #endregion

        #region Initializers

        protected override void InitializeViewModel()
        {
            SubscribeEvent<PlaySessionSavedEvent, PlaySession>(OnPlaySessionSaved);
            SubscribeEvent<PlaySessionDeletedEvent, string>(OnPlaySessionDeleted);
            SubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
            SubscribeEvent<SyncPlaySessionChangesEvent>(OnSyncChangesPlaySession);
        }
        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<PlaySessionSavedEvent, PlaySession>(OnPlaySessionSaved);
            UnsubscribeEvent<PlaySessionDeletedEvent, string>(OnPlaySessionDeleted);
            UnsubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
            UnsubscribeEvent<SyncPlaySessionChangesEvent>(OnSyncChangesPlaySession);
        }
        private async void OnPlaySessionSaved(PlaySession item)
        {
            // A list never loaded is left to OnNavigatedTo, which loads every stored session.
            if (Items == null)
                return;
            // The row is read back together with its players, so player names and location show up
            // in the list.
            var localItem = Items?.FirstOrDefault(x => x.Id == item.Id);
            var dbitem = await DataRepository.GetPlaySessionWithPlayersById(item.Id);

            if (localItem == null)
            {
                var newItem = ConvertToListObject(dbitem, null);
                // A new row goes into the group keyed by its played-on date.
                AddItem(newItem, GetKeyForGroup(item.PlayedOn));
            }
            else
            {
                // An existing row is refilled in place and UpdateView lets its cell redraw.
                localItem = ConvertToListObject(dbitem, localItem);
                localItem.UpdateView?.Invoke();
            }
            RaisePropertyChanged(nameof(Title));
        }
        private void OnPlaySessionDeleted(string id)
        {
            DeleteItem(id);
        }
        /// <summary>
        /// Calls the base Refresh directly, so unlike this class's Refresh override no cloud sync
        /// runs first.
        /// </summary>
        private void OnDatabaseRefresh()
        {
            Device.BeginInvokeOnMainThread(() => { base.Refresh(true).ConfigureAwait(false); });
        }
        private void OnSyncChangesPlaySession()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                base.Refresh(true).ConfigureAwait(false);
                Helper.LogDebug("play session refresh because of sync results");
            });
        }
        #endregion

        #region Navigation Methods
        /// <summary>
        /// A list that already has items is kept as is when navigating back.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (Items == null || Items.Count == 0)
            {
                IsRefreshing = true;
            }
        }
        #endregion

        #region Data Methods

        /// <summary>
        /// Rows sharing a calendar day share a key; the key text follows the current culture.
        /// </summary>
        private string GetKeyForGroup(DateTime dt)
        {
            return dt.ToLongDateString();
        }

        private PlaySessionForList ConvertToListObject(PlaySessionWithPlayers source, PlaySessionForList target = null)
        {
            if (target == null)
            {
                target = new PlaySessionForList();
            }
            target.Id = source.Id;
            target.BoardGameTitle = source.PlayedGameTitle;
            target.MinutesPlayed = source.TimePlayedInMinutes;
            target.PlayedAtAsString = source.LocationName;
            // A time of exactly midnight is shown as no time, so sessions entered without a time
            // show none.
            target.PlayedOnAsString = source.PlayedOn.TimeOfDay.TotalSeconds > 0 ? source.PlayedOn.ToShortTimeString() : null;
            target.HasNote = !string.IsNullOrEmpty(source.Notes);
            target.PlayersAsString = source.PlayersAsString;
            target.NumberOfPlays = source.NumberOfPlays;
            return target;
        }

        /// <summary>
        /// On any failure the error goes to AppCenter Crashes and an empty list is returned, so the
        /// list shows nothing rather than throwing; the elapsed time is logged either way.
        /// </summary>
        protected override async Task<IEnumerable<ForListGrouped<PlaySessionForList>>> GetGroupedItems()
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                List<PlaySessionWithPlayers> itemsDB = await DataRepository.GetPlaySessionsWithPlayers(FilterOn);

                var groupedItemsLookup = new Dictionary<string, ObservableCollection<PlaySessionWithPlayers>>();

                // Each session goes into the bucket for its day, and the bucket is created on
                // first use.
                foreach (var item in itemsDB)
                {
                    var key = GetKeyForGroup(item.PlayedOn);

                    if (!groupedItemsLookup.ContainsKey(key))
                        groupedItemsLookup.Add(key, new ObservableCollection<PlaySessionWithPlayers>());

                    groupedItemsLookup[key].Add(item);
                }

                var resultsGrouped = new List<ForListGrouped<PlaySessionForList>>();
                foreach (var setOfItems in groupedItemsLookup)
                {
                    var items = new ObservableCollection<PlaySessionForList>(setOfItems.Value.Select(x => ConvertToListObject(x)));
                    resultsGrouped.Add(new ForListGrouped<PlaySessionForList>(setOfItems.Key, items));
                }

                return resultsGrouped;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                Helper.LogDebug(ex);
                return new List<ForListGrouped<PlaySessionForList>>();
            }
            finally
            {
                Helper.LogDebug($"GetItems took {stopwatch.ElapsedMilliseconds} ms.");
            }
        }

        protected override async Task OnItemSelected(PlaySessionForList item = null)
        {
            // Called with no argument it falls back to SelectedItem; with neither it does nothing.
            if (item == null) item = SelectedItem;
            if (item == null) return;

            await NavigateToAsync(Pages.PlaySessionEdit, new NavigationParameters { { "id", item.Id } });
            // Selection is cleared after navigation so the same row can be picked again.
            Device.BeginInvokeOnMainThread(() => { SelectedItem = null; });
        }

        /// <summary>
        /// The force flag goes to both the sync and the reload.
        /// </summary>
        protected override async Task Refresh(bool force = false)
        {
            await CloudSyncManager.Sync(EventAggregator,SyncType.Normal, forceSync: force);
            await base.Refresh(force);
        }

        /// <summary>
        /// Opens statistics only if at least one play session is stored; otherwise shows a
        /// no-results popup.
        /// </summary>
        private async Task ShowStats()
        {
            var hasItems = await DataRepository.HasAsync<PlaySession>();
            if (hasItems)
            {
                await NavigateToAsync(Popup.Statistics);
            }
            else
            {
                await ShowInfoPopupAsync(null, Resources.AppResources.NoResults);
            }
        }
        #endregion
    }
}
