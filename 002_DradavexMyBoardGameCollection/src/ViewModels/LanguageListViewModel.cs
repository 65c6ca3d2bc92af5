/*
 * Lists languages and opens the LanguageEdit page for editing. Items are loaded from the
 * repository, and a reload on navigation happens only while the list is empty. LanguageSavedEvent
 * and LanguageDeletedEvent, raised by the edit view model, then update or remove single entries,
 * so the list stays current without a further reload.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.ViewModels.LanguageList;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Prism.Events;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class LanguageListViewModel : ListViewModel<LanguageForList>
    {
        protected override string EditPage => Pages.LanguageEdit;

        /// <summary>
        /// Stops a query from running on every return to the page once items are present.
        /// </summary>
        protected override bool RefreshOnNavigatedTo => this.Items == null || this.Items.Count == 0;

        public LanguageListViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator)
            : base(navigationService, dataRepository, eventAggregator)
        {
            // Each subscription is removed in DisposeViewModel with the same event type and
            // handler.
            SubscribeEvent<LanguageSavedEvent, Language>(OnListItemUpdated);
            SubscribeEvent<LanguageDeletedEvent, string>(OnListItemDeleted);
        }

        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<LanguageSavedEvent, Language>(OnListItemUpdated);
            UnsubscribeEvent<LanguageDeletedEvent, string>(OnListItemDeleted);
        }

        private void OnListItemUpdated(Language item)
        {
            var listItem = GetOrCreateItem(item);

            // The name is the only field copied onto the list entry here.
            listItem.Name = item.Name;
        }

        private void OnListItemDeleted(string itemId)
        {
            // The deleted event carries only the Id, which identifies the entry to remove.
            DeleteItem(itemId);
        }

        protected async override Task<IEnumerable<LanguageForList>> GetItems()
        {
            // Projects each Language to a LanguageForList holding only Id and Name.
            return await this.DataRepository.GetAsync<Language, LanguageForList>(x => new LanguageForList { Id = x.Id, Name = x.Name }, null, x => x.Name);
        }
    }
}
