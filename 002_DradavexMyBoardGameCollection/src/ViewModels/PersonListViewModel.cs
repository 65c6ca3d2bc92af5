/*
 * Shows the user's people as light PersonForList rows read from DataRepository. Changes made on
 * the person edit page are applied row by row through the person saved and deleted events instead
 * of a full reload.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.PersonList;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class PersonListViewModel : ListViewModel<PersonForList>
    {
        #region " Construction "
        public PersonListViewModel(INavigationService navigationService, DataRepository dataRepository, Prism.Events.IEventAggregator eventAggregator) : base(navigationService, dataRepository, eventAggregator)
        {
            // Subscribe events
            SubscribeEvent<PersonSavedEvent, Models.User.Person>(OnListItemUpdated);
            SubscribeEvent<PersonDeletedEvent, string>(OnListItemDeleted);
        }

        protected override void DisposeViewModel()
        {
            // Unsubscribe events
            UnsubscribeEvent<PersonSavedEvent, Models.User.Person>(OnListItemUpdated);
            // Mirrors the constructor exactly: same event types, payload types and handlers, so
            // both subscriptions are released.
            UnsubscribeEvent<PersonDeletedEvent, string>(OnListItemDeleted);
        }
        #endregion

        #region " Properties "
        /// <summary>
        /// Reloads only when the list is null or empty; after that, changes come in only through
        /// the two event handlers.
        /// </summary>
        protected override bool RefreshOnNavigatedTo => Items == null || Items.Count == 0;
        protected override string EditPage => Pages.PersonEdit;
        #endregion

        #region " Methods "
        private void OnListItemUpdated(Models.User.Person item)
        {
            // Finds the row for this person or adds a new one, so a newly created person also
            // appears in the list.
            var vm = GetOrCreateItem(item);

            // Overwrite properties with new values
            vm.Name = item.Name;
            // Only Name and Notes are refreshed, so any field added to PersonForList needs a
            // matching line here.
            vm.Notes = item.Notes;
        }

        private void OnListItemDeleted(string itemId)
        {
            // The id comes from PersonDeletedEvent, which PersonEditViewModel raises when a person
            // is deleted.
            DeleteItem(itemId);
        }

        protected override async Task<IEnumerable<PersonForList>> GetItems()
        {
            // Maps each Person to a PersonForList with only Id, Name and Notes, and passes Name as
            // the key selector in the last argument.
            return await DataRepository.GetAsync<Models.User.Person, PersonForList>(
                x => new PersonForList
                {
                    Id = x.Id,
                    Name = x.Name,
                    Notes = x.Notes,
                },
                null,
                x => x.Name).ConfigureAwait(false);
        }
        #endregion
    }
}
