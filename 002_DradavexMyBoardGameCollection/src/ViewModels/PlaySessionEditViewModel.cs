using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.Models.HelperModels;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    /// <summary>
    /// Edit page for one play session. A blank id gives a new session; otherwise it loads the
    /// stored one. The session is saved when the page is left unless a save already ran or the item
    /// was deleted.
    /// </summary>
    public class PlaySessionEditViewModel : ViewModelBase
    {
        #region Callbacks
        public Action OnAfterDataLoad { get; set; }
        #endregion

        #region Readonly vars + variable wrapper
        private List<PlaySessionPlayer> _loadedPlayers;
        private DataRepository DataRepository { get; }
        #endregion

        #region Input Properties
        /// <summary>
        /// The Save and Delete buttons show only for new items once loading ends. Existing items
        /// depend on the save that runs when the page is left.
        /// </summary>
        public bool ShowActionButtons => (IsLoading == false) && (Item != null && Item.IsNew);
        public bool IsLoading
        {
            get { return GetValue<bool>(); }
            // ShowActionButtons reads IsLoading, so it has to be raised again here.
            set { SetValue(value); RaisePropertyChanged(nameof(ShowActionButtons)); }
        }
        public string PageTitle { get { return GetValue<string>(); } set { SetValue(value); } }

        public SupportingDataForPlaySessionEdit SupportingData
        {
            get { return GetValue<SupportingDataForPlaySessionEdit>(); }
            set { SetValue(value); }
        }
        public PlaySessionForEdit Item { get { return GetValue<PlaySessionForEdit>(); } set { SetValue(value); RaisePropertyChanged(nameof(ShowActionButtons)); } }
        #endregion

        #region Command Properties
        public ICommand SaveCommand => GetCommand(async () =>
        {
            if (await Save())
            {
                await Close();
            }
        });
        public ICommand DeleteCommand => GetCommand(async () =>
        {
            await ConfirmDelete(Item?.BoardGameName);
        });
        public ICommand AddPlayerCommand => GetCommand(() =>
        {
            AddPlayer();
        });
        #endregion

        #region Flags
        /// <summary>
        /// This is cleared after a good save, or when a delete succeeds, so leaving the page
        /// doesn't save a second time. A failed validation leaves it set, and coming back to the
        /// page sets it again.
        /// </summary>
        private bool ShouldSave { get; set; } = true;
        #endregion

        #region constructor
        public PlaySessionEditViewModel(
            INavigationService navigationService, IEventAggregator eventAggregator,
            IUserDialogs userDialogs,
            DataRepository dataRepository)
            : base(navigationService, eventAggregator, userDialogs)
        {
            DataRepository = dataRepository;
        }
        #endregion

        #region Initializers
        protected override void InitializeViewModel()
        {
            IsLoading = true;
        }
        #endregion

        #region Navigation Methods
        /// <summary>
        /// async void: callers don't wait for the load. IsLoading stays true, as set in
        /// InitializeViewModel, until Load finishes.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            ShouldSave = true;

            if (await CheckForItemDeleted(parameters))
            {
                return;
            }

            // Coming back to this page from a page pushed on top must not reload, or the user's
            // unsaved edits would be lost.
            if (Item != null)
            {
                return;
            }

            var supportingData = await DataRepository.GetSupportingDataForPlaySessionEditAsync();
            // This runs before Load, which looks games up by id and name in this list.
            supportingData.BoardGames = supportingData.BoardGames.UniquifyTitles(supportingData.Collections);
            this.SupportingData = supportingData;

            var id = GetParameterValue<string>(parameters, "id");
            var boardgameName = GetParameterValue<string>(parameters, "boardgame-name");
            var boardgameId = GetParameterValue<string>(parameters, "boardgame-id");
            await Load(id, boardgameId, boardgameName);
        }
        /// <summary>
        /// Leaving the page saves on its own. If validation fails, the toast appears and the page
        /// is gone anyway.
        /// </summary>
        public override async void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (ShouldSave)
            {
                await Save();
            }
        }
        #endregion

        #region Data Methods
        private async Task Load(string id, string boardgameId, string boardgameName)
        {
            try
            {
                PlaySessionForEdit item;
                if (!string.IsNullOrEmpty(id))
                {
                    var existingItem = await DataRepository.GetFirstOrDefaultAsync<PlaySession>(null, x => x.Id == id);
                    item = existingItem.Map<PlaySessionToEditConverter, PlaySession, PlaySessionForEdit>();
                    // Source keeps the stored entity so that delete can use it later.
                    item.Source = existingItem;

                    // These rows are kept so Save can map edits onto the same tracked player
                    // entities and not create duplicates.
                    _loadedPlayers =
                        await DataRepository.GetAsync<PlaySessionPlayer>(null, x => x.PlaySessionId == id, null, true);
                    item.PlaySessionPlayers =
                        _loadedPlayers.MapToObservableCollection<PlaySessionPlayerToEditConverter, PlaySessionPlayer, PlaySessionPlayerForEdit>();

                    PageTitle = string.Format(Helper.GetTranslationText("Edit"), item.BoardGameName);
                }
                else
                {
                    // A new session has one play, 30 minutes, finished, and a start time rounded
                    // down (see GetDefaultPlayedOn).
                    item = new PlaySessionForEdit
                    {
                        NumberOfPlays = 1,
                        PlayedOn = GetDefaultPlayedOn(),
                        MinutesPlayed = 30,
                        HasFinished = true,
                        PlaySessionPlayers = new System.Collections.ObjectModel.ObservableCollection<PlaySessionPlayerForEdit>()
                    };
                }

                if (!string.IsNullOrEmpty(item?.LocationId))
                {
                    item.SelectedLocation = SupportingData.GetLocationById(item?.LocationId);
                }

                if (!string.IsNullOrEmpty(item?.BoardGameId))
                {
                    item.SelectedBoardGame = SupportingData.GetBoardGameById(item?.BoardGameId);
                }

                Item = item;
                // Tracking starts here. Everything assigned below, like a game passed in from
                // navigation, counts as a change and so gets saved.
                TrackChanges(item);

                if (!string.IsNullOrEmpty(boardgameId))
                {
                    Item.SelectedBoardGame = SupportingData.GetBoardGameById(boardgameId);
                }

                // A name passed in wins over an id passed in. If no game matches the name, the
                // free text is kept as the game name.
                if (!string.IsNullOrEmpty(boardgameName))
                {
                    Item.SelectedBoardGame = SupportingData.GetBoardGameByName(boardgameName);

                    if(Item.SelectedBoardGame == null)
                    {
                        Item.BoardGameName = boardgameName;
                    }
                }

                OnAfterDataLoad?.Invoke();
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                // Rethrowing from this async void call chain can crash the app. The finally block
                // still clears IsLoading first.
                throw;
            }
            finally
            {
                IsLoading = false;
            }
        }
        private void AddPlayer()
        {
            Item.PlaySessionPlayers.Add(new PlaySessionPlayerForEdit());
        }
        private DateTime GetDefaultPlayedOn()
        {
            var now = DateTime.Now;
            now = now.AddMinutes(-20); //Let's say we want to start the session 20 minutes ago. Creating a session right now doesn't make much sense.
            // This subtracts Minute mod 30. Example: 14:47 minus 20 minutes is 14:27, which rounds
            // to 14:00. 15:12 minus 20 is 14:52, which rounds to 14:30. Seconds are not cleared.
            now = now.AddMinutes(-(now.Minute - (now.Minute / 30) * 30)); //And we round it down to regular 30 minute blocks.
            return now;
        }
        private async Task<bool> Save()
        {
            // With no changes there is nothing to write, so later page leaves are stopped too,
            // until the page is shown again.
            if (!HasChanges(Item))
            {
                ShouldSave = false;
                return true;
            }

            if (string.IsNullOrEmpty(Item?.BoardGameName))
            {
                ShowError(string.Format(Resources.AppResources.IsRequired, Resources.AppResources.Game));
                return false;
            }

            Log("Saving '" + Item?.BoardGameName);

            // Free-typed names are matched to known games by name. If there is no match,
            // BoardGameId stays empty.
            if (string.IsNullOrEmpty(Item.BoardGameId) && !string.IsNullOrEmpty(Item.BoardGameName))
            {
                Item.BoardGameId =
                    SupportingData.GetBoardGameByName(Item.BoardGameName)?.Id;
            }

            // An unknown location name creates a new location record.
            if (string.IsNullOrEmpty(Item.LocationId) && !string.IsNullOrEmpty(Item.LocationName))
            {
                Item.LocationId = (await SupportingData.GetOrCreateLocationByName(Item.LocationName))
                                  ?.Id;
            }

            // An existing session is mapped onto a fresh tracked copy from the store, so it
            // updates in place and isn't inserted.
            var item = Item.Map<PlaySessionEditToPlaySessionConverter, PlaySessionForEdit,PlaySession>(Item.IsNew ? new PlaySession() :
                await DataRepository.GetFirstOrDefaultAsync<PlaySession>(null, x => x.Id == Item.Id, null, true));
            // Captured before the upsert, since IsNew may change once the item has an id.
            var isNew = Item.IsNew;
            var playsessionId = (await DataRepository.UpsertAsync<PlaySession, PlaySessionSavedEvent>(item, true))
                .Item.Id;
            if (!string.IsNullOrEmpty(playsessionId))
            {
                foreach (var sessionPlayer in Item.PlaySessionPlayers)
                {
                    if (string.IsNullOrEmpty(sessionPlayer.PlayerId) && !string.IsNullOrEmpty(sessionPlayer.PlayerName))
                    {
                        sessionPlayer.PlayerId = (await SupportingData.GetOrCreatePersonByName(sessionPlayer.PlayerName))?.Id;
                    }

                    // Rows with a blank player name are skipped, even though a person may already
                    // have been looked up or created for them above.
                    if (!string.IsNullOrWhiteSpace(sessionPlayer.PlayerName))
                    {
                        PlaySessionPlayer current = null;
                        if (!sessionPlayer.IsNew)
                        {
                            current = _loadedPlayers.FirstOrDefault(x => x.Id == sessionPlayer.Id);
                        }

                        var sessionPlayeritem = sessionPlayer.Map<PlaySessionPlayerEditToPlaySessionPlayerConverter,PlaySessionPlayerForEdit, PlaySessionPlayer>(current);
                        sessionPlayeritem.PlaySessionId = playsessionId;
                        await DataRepository.UpsertAsync<PlaySessionPlayer, PlaySessionPlayerSavedEvent>(sessionPlayeritem);
                    }
                }
                // Published only once the players are stored, since the list reads the row back with them.
                EventAggregator.GetEvent<PlaySessionSavedEvent>().Publish(item);
            }

            TrackEvent("PlaySessionEdit.Save",
                new Dictionary<string, string> { { "is-new", isNew ? "yes" : "no" } });
            // Set only after every write finishes, so a save that throws leaves the auto save on
            // leaving still in place.
            ShouldSave = false;
            return true;
        }
        private async Task<bool> CheckForItemDeleted(INavigationParameters parameters)
        {
            return await CheckForItemDeleted(parameters, async () =>
            {
                var deleted = await DataRepository.DeleteAsync<PlaySession, PlaySessionDeletedEvent>(Item.Source);
                // If the delete is refused or fails, the item is still saved when the page is
                // left.
                ShouldSave = !deleted;
            }, async () =>
            {
                await Close();
            });
        }
        #endregion
    }
}
