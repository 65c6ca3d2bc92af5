/*
 * Drives an add-or-edit page for one user entity of type T. InitializeAsync loads the item by the
 * "id" navigation parameter, or creates a fresh T when the id is null or empty, and starts change
 * tracking on it. Saving runs HasChanges, then the subclass's Validate, then its Save, and
 * ShouldSave records whether a save is still pending. Leaving the page auto-saves existing items
 * only, so a new item is written only through SaveCommand. Showing the page again can delete the
 * item through CheckForItemDeleted.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Base
{
    public abstract class EditViewModel<T> : ViewModelBase, IInitializeAsync where T : UserEntity, new()
    {
        protected abstract string Validate(T item);
        protected abstract Task Save(T item);
        protected abstract Task Delete(T item);

        protected DataRepository DataRepository { get; set; }
        public Action OnAfterDataLoad { get; set; }
        /// <summary>
        /// Set back to true on each navigation to the page. It is cleared after a successful save,
        /// when there is nothing to save, or after a delete, which stops OnNavigatedFrom from
        /// saving again.
        /// </summary>
        protected bool ShouldSave { get; set; } = true;

        /// <summary>
        /// Add and cancel buttons appear only for a new item once loading has finished; the delete
        /// icon below covers the opposite case, an existing item.
        /// </summary>
        public bool ShowActionButtons => !IsLoading && Item != null && Item.IsNew;
        public bool ShowMenuIconDelete => !IsLoading && Item != null && !Item.IsNew;

        public bool IsNew
        {
            get => GetValue<bool>(nameof(IsNew));
            set => SetValue(value, nameof(IsNew));
        }

        public bool IsLoading
        {
            get => GetValue<bool>(nameof(IsLoading));
            set
            {
                SetValue(value, nameof(IsLoading));
                // Both Show values are computed from IsLoading and Item, so their change notices
                // are raised here by hand.
                RaisePropertyChanged(nameof(ShowActionButtons));
                RaisePropertyChanged(nameof(ShowMenuIconDelete));
            }
        }

        public string PageTitle
        {
            get => GetValue<string>(nameof(PageTitle));
            set => SetValue(value, nameof(PageTitle));
        }

        public T Item
        {
            get => GetValue<T>(nameof(Item));
            set
            {
                SetValue(value, nameof(Item));
                RaisePropertyChanged(nameof(ShowMenuIconDelete));
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }

        /// <summary>
        /// Close runs only when Save cleared ShouldSave, so an item that fails validation stays open.
        /// </summary>
        public ICommand SaveCommand => GetCommand(async () =>
        {
            await Save();
            if (!ShouldSave)
                await Close();
        });

        public ICommand DeleteCommand => GetCommand(async () =>
        {
            await ConfirmDelete(Item?.ToString());
        });

        public EditViewModel(INavigationService navigationService, IEventAggregator eventAggregator = null, IUserDialogs userDialogs = null)
                : base(navigationService, eventAggregator, userDialogs)
        { }

        /// <summary>
        /// Only this constructor sets DataRepository, and Load needs it whenever a non-empty id is
        /// given.
        /// </summary>
        public EditViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator = null, IUserDialogs userDialogs = null)
                : this(navigationService, eventAggregator, userDialogs)
        {
            this.DataRepository = dataRepository;
        }

        public async Task InitializeAsync(INavigationParameters parameters)
        {
            await Load(GetParameterValue<string>(parameters, "id"));
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Re-arms saving each time the page is shown, since an earlier save or delete left it
            // false.
            ShouldSave = true;

            // The delete action passed on also clears ShouldSave, so a deleted item is not saved
            // back when the page is left.
            await CheckForItemDeleted(parameters);
        }

        public override async void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Only an existing item is saved on leave; Save itself then skips an item with no
            // changes.
            if (ShouldSave && Item != null && !Item.IsNew)
                await Save();
        }

        protected virtual async Task Load(string id)
        {
            try
            {
                IsLoading = true;

                // A null or empty id means a new item.
                if (!string.IsNullOrEmpty(id))
                {
                    Item = await DataRepository.GetByIdAsync<T>(id);
                    // The translated "Edit" text is used as a format string, with the item's text
                    // as argument 0.
                    PageTitle = string.Format(Helper.GetTranslationText("Edit"), Item.ToString());
                    IsNew = false;
                }
                else
                {
                    IsNew = true;
                    Item = new T();
                }

                // HasChanges in Save works against the item whose tracking starts here, whether
                // loaded or new.
                TrackChanges(Item);

                OnAfterDataLoad?.Invoke();
            }
            finally
            {
                // Resets IsLoading even when the lookup throws, so the action buttons and delete
                // icon can show again.
                IsLoading = false;
            }
        }

        private async Task Save()
        {
            // An unchanged item counts as saved: ShouldSave becomes false, so SaveCommand closes
            // the page without writing anything.
            if (!HasChanges(Item))
            {
                ShouldSave = false;
                return;
            }

            var error = Validate(Item);

            // A validation message is shown as a toast while ShouldSave stays true, so the item is
            // not written and the page stays open.
            if (!string.IsNullOrEmpty(error))
            {
                ShowToast(error);
                return;
            }

            Log("Saving '" + Item?.ToString());
            await Save(Item);

            ShouldSave = false;
        }

        private async Task<bool> CheckForItemDeleted(INavigationParameters parameters)
        {
            return await CheckForItemDeleted(parameters, async () =>
            {
                await Delete(Item);
                ShouldSave = false;
            }, async () => await Close());
        }
    }
}
