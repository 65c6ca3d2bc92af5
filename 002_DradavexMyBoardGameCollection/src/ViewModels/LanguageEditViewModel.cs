/*
 * Edits a single Language. The name is required, saving is an upsert tied to LanguageSavedEvent
 * and deleting is tied to LanguageDeletedEvent. LanguageListViewModel subscribes to both events to
 * patch its list.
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
    public class LanguageEditViewModel : EditViewModel<Language>
    {
        public LanguageEditViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator,
            IUserDialogs userDialogs)
            : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
        }

        /// <summary>
        /// A null return means valid. A null or empty name returns the formatted "is required"
        /// message, but a name of only spaces is accepted.
        /// </summary>
        protected override string Validate(Language item)
        {
            if (string.IsNullOrEmpty(item.Name))
                return string.Format(AppResources.IsRequired, AppResources.Name);

            return null;
        }

        protected override Task Save(Language item)
        {
            // The event type is given together with the upsert, which matches what
            // LanguageListViewModel listens for.
            return this.DataRepository.UpsertAsync<Language, LanguageSavedEvent>(item);
        }

        protected override Task Delete(Language item)
        {
            // Passes this.Item to the repository together with the deleted event type.
            return this.DataRepository.DeleteAsync<Language, LanguageDeletedEvent>(this.Item);
        }
    }
}
