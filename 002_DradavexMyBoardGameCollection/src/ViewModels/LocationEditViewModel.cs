/*
 * Edits a single Location. Validation requires a name, saving is an upsert tied to
 * LocationSavedEvent and deleting is tied to LocationDeletedEvent. The base EditViewModel handles
 * everything else.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.Extensions;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class LocationEditViewModel : EditViewModel<Location>
    {
        public LocationEditViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator,
            IUserDialogs userDialogs)
            : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
        }

        /// <summary>
        /// A null return means valid. A null or empty name returns the formatted "is required"
        /// message, while a name of only spaces passes.
        /// </summary>
        protected override string Validate(Location item)
        {
            if (string.IsNullOrEmpty(item.Name))
                return string.Format(AppResources.IsRequired, AppResources.Name);

            return null;
        }

        protected override Task Save(Location item)
        {
            // The repository receives the item along with LocationSavedEvent as the event type.
            return this.DataRepository.UpsertAsync<Location, LocationSavedEvent>(item);
        }

        protected override Task Delete(Location item)
        {
            // Passes this.Item with LocationDeletedEvent.
            return this.DataRepository.DeleteAsync<Location, LocationDeletedEvent>(this.Item);
        }
    }
}
