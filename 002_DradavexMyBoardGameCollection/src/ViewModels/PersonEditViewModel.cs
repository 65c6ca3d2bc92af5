/*
 * Edits a single Person. Validate rejects an empty name, Save upserts the person and raises
 * PersonSavedEvent, and Delete raises PersonDeletedEvent. PersonListViewModel handles both events
 * to update or remove its row.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.CloudService.CleverGamer;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class PersonEditViewModel : EditViewModel<Person>
    {
        #region " Construction "
        public PersonEditViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
        }
        #endregion
        #region " Properties "
        /// <summary>
        /// Wraps OpenUsernameOnWeb, which does nothing when the person has no username.
        /// </summary>
        public ICommand OpenUsernameOnWebCommand => GetCommand(() => OpenUsernameOnWeb());
        #endregion

        #region " Methods "
        /// <summary>
        /// Returns null when the item is valid, or a localized "is required" message naming the
        /// Name field when Name is null or empty.
        /// </summary>
        protected override string Validate(Person item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                return string.Format(AppResources.IsRequired, AppResources.Name);
            }

            // Valid
            return null;
        }

        protected override async Task Save(Person item)
        {
            // The event type argument is what lets the person list update its row without a
            // reload.
            await DataRepository.UpsertAsync<Person, PersonSavedEvent>(item);
        }

        protected override async Task Delete(Person item)
        {
            // PersonListViewModel removes the row whose id arrives with PersonDeletedEvent.
            await DataRepository.DeleteAsync<Person, PersonDeletedEvent>(Item);
        }
        #endregion

        #region " Event handlers "
        private void OpenUsernameOnWeb()
        {
            if (string.IsNullOrEmpty(Item.MbgcUsername) == true)
            {
                return;
            }

            // The address comes from CleverGamerHelper.BuildUserUrl, built from the stored
            // username.
            Helper.OpenBrowser(CleverGamerHelper.BuildUserUrl(Item.MbgcUsername)).ConfigureAwait(false);
        }
        #endregion
    }
}
