/*
 * Edits an existing Media record for a board game, or creates a new one, inside a popup and saves
 * it when the user leaves. OnNavigatedTo first lets CheckForItemDeleted handle a delete request.
 * Otherwise it reads the media type, board game id and media id from the navigation parameters and
 * calls Load, which fetches or builds the item and starts change tracking. Saving happens through
 * SaveCommand or on the way out in OnNavigatedFrom. The shared ShouldSave flag gates the save on
 * leaving, and the close and delete paths clear it so leaving does not write again.
 */
using Acr.UserDialogs;
using Prism.Common;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class MediaEditPopupViewModel : ViewModelBase
    {
        #region data

        public string BoardGameId { get; set; }

        /// <summary>
        /// Starts true, so leaving the popup saves by default; closing, deleting and a finished or
        /// no-op Save set it to false, while a rejected Save (missing name) leaves it true.
        /// </summary>
        private bool ShouldSave { get; set; } = true;

        #endregion

        #region properties

        public String PopupTitle
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        public Media Item 
        {
            get => GetValue<Media>();
            set
            {
                SetValue(value);
                // ShowRemove is derived from Item, so its change notification is raised whenever
                // Item is replaced.
                RaisePropertyChanged(nameof(ShowRemove));
            }
        }

        /// <summary>
        /// False both for new items and for a null Item: Item?.IsNew yields null, and null == false
        /// is false.
        /// </summary>
        public bool ShowRemove => Item?.IsNew == false;

        #endregion

        #region commands

        public ICommand ClosePopupCommand => GetCommand(async () =>
        {
            // Cleared before navigating so OnNavigatedFrom discards any edits.
            ShouldSave = false;
            await NavigationService.GoBackAsync();
        });

        public ICommand SaveCommand => GetCommand(async () =>
        {
            // Close runs even when Save returned early on a missing name, and in that case
            // ShouldSave is still true.
            await Save();
            await Close();
        });

        public ICommand DeleteCommand => GetCommand(async () =>
        {
            await DataRepository.DeleteAsync<Media, MediaDeletedEvent>(Item);
            // Cleared after the delete so OnNavigatedFrom does not upsert the deleted item back.
            ShouldSave = false;
            await NavigationService.GoBackAsync();
        });

        public ICommand OpenUrlCommand => GetCommand(async () =>
        {
            await Helper.OpenBrowser(Item?.Url);
        });

        #endregion

        #region services

        public DataRepository DataRepository { get; }

        #endregion

        #region ctor

        public MediaEditPopupViewModel(INavigationService navigationService, IUserDialogs userDialogs, DataRepository dataRepository) : base(navigationService, null, userDialogs)
        {
            DataRepository = dataRepository;
        }

        #endregion

        #region framework override

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // When the parameters carry a delete request, the base helper runs the delete and
            // close callbacks and loading is skipped.
            if (await CheckForItemDeleted(parameters))
                return;

            // Falls back to Image when no type is passed; the type only matters when a new item is
            // built.
            var type = this.GetParameterValue(parameters, PopupParams.MediaEdit.Type, MediaTypes.Image);

            // Must be read before Load, because Load copies BoardGameId into a newly created
            // Media.
            BoardGameId = this.GetParameterValue<string>(parameters,PopupParams.MediaEdit.BoardGameId);

            await Load(this.GetParameterValue<string>(parameters, PopupParams.MediaEdit.MediaId), type);
        }

        public override async void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (ShouldSave)
                await Save();
        }

        #endregion

        #region methods

        private async Task Load(string id, MediaTypes type)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // The Edit resource is formatted with an empty string as its argument.
                PopupTitle = string.Format(Resources.AppResources.Edit, "");
                Item = await DataRepository.GetByIdAsync<Media>(id);
            }
            else
            {
                PopupTitle = Resources.AppResources.Add;
                Item = new Media
                {
                    BoardGameId = BoardGameId,
                    Type = type,
                    IsCustom = true
                };
            }

            // Snapshot taken after Item is assigned; HasChanges in Save compares against it.
            TrackChanges(Item);
        }

        private async Task Save()
        {
            // A null Item also fails here, since Item?.Name is then null.
            if (string.IsNullOrEmpty(Item?.Name))
            {
                ShowToast("Name is required.");
                return;
            }

            if (!HasChanges(Item))
            {
                // Nothing changed, so the flag is cleared to stop OnNavigatedFrom from trying
                // again.
                ShouldSave = false;
                return;
            }

            Log("Saving '" + Item?.Name);
            await DataRepository.UpsertAsync<Media, MediaSavedEvent>(Item);
            ShouldSave = false;
        }

        private async Task<bool> CheckForItemDeleted(INavigationParameters parameters)
        {
            // Passes the base helper a delete action, which also clears ShouldSave, and a close
            // action.
            return await CheckForItemDeleted(parameters, async () =>
               {
                   await DataRepository.DeleteAsync<Media, MediaDeletedEvent>(Item);
                   ShouldSave = false;
               }, async () => await Close());
        }

        #endregion
    }
}
