/*
 * Edits a single tag through the generic edit base. Validation rejects a missing name with a
 * localized message, and save and delete go through the data repository, which raises the tag
 * saved or tag deleted event.
 */
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using System.Threading.Tasks;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class TagEditViewModel : EditViewModel<Tag>
    {
        public TagEditViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, dataRepository, eventAggregator, userDialogs)
        {
        }

        /// <summary>
        /// A null or empty name returns the formatted "is required" message. Returning null marks
        /// the tag as valid.
        /// </summary>
        protected override string Validate(Tag item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                return string.Format(AppResources.IsRequired, AppResources.Name);
            }
            return null;
        }

        protected override async Task Save(Tag item)
        {
            // The tag is upserted, and the repository raises TagSavedEvent as the event type
            // paired with the call.
            await DataRepository.UpsertAsync<Tag, TagSavedEvent>(item, false, false);
        }

        protected override async Task Delete(Tag item)
        {
            await DataRepository.DeleteAsync<Tag, TagDeletedEvent>(Item);
        }
    }
}
