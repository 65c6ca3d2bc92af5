/*
 * Shows the user's locations as light LocationForList rows read from DataRepository, and keeps
 * them current through events rather than reloading. The constructor subscribes to the location
 * saved and deleted events, and DisposeViewModel removes those same subscriptions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.LocationList;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class LocationListViewModel : ListViewModel<LocationForList>
    {
        #region " Construction "
        public LocationListViewModel(INavigationService navigationService, DataRepository dataRepository, Prism.Events.IEventAggregator eventAggregator) : base(navigationService, dataRepository, eventAggregator)
        {
            // Subscribe events
            SubscribeEvent<LocationSavedEvent, Models.User.Location>(OnListItemUpdated);
            SubscribeEvent<LocationDeletedEvent, string>(OnListItemDeleted);
        }

        protected override void DisposeViewModel()
        {
            // Unsubscribe events
            UnsubscribeEvent<LocationSavedEvent, Models.User.Location>(OnListItemUpdated);
            // Each unsubscribe must match its subscribe in event type, payload type and handler,
            // or the subscription is not removed.
            UnsubscribeEvent<LocationDeletedEvent, string>(OnListItemDeleted);
        }
        #endregion

        #region " Properties "
        /// <summary>
        /// True only while Items is null or has zero entries, so a loaded list is not fetched again
        /// when navigated back to and relies on the event handlers for changes.
        /// </summary>
        protected override bool RefreshOnNavigatedTo => Items == null || Items.Count == 0;
        protected override string EditPage => Pages.LocationEdit;
        #endregion

        #region " Methods "
        private void OnListItemUpdated(Models.User.Location item)
        {
            var vm = GetOrCreateItem(item);

            // Overwrite properties with new values
            vm.Name = item.Name;
            // Only Name and Notes are copied, so a field added to LocationForList must be copied
            // here too, or an edited location keeps its old value until the list is reloaded.
            vm.Notes = item.Notes;
        }

        private void OnListItemDeleted(string itemId)
        {
            DeleteItem(itemId);
        }

        protected override async Task<IEnumerable<LocationForList>> GetItems()
        {
            // Projects each stored Location to a LocationForList with only Id, Name and Notes; the
            // last argument hands Name to the repository as the key selector.
            return await DataRepository.GetAsync<Models.User.Location, LocationForList>(
                x => new LocationForList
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
