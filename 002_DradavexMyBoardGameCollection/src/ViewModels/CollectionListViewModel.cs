/*
 * Lists collections for display and opens the CollectionEdit page for editing. The items come from
 * a repository query. A full reload on navigation happens only while the list is empty. After
 * that, CollectionSavedEvent and CollectionDeletedEvent keep the list current by patching or
 * removing single entries.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.ViewModels.CollectionList;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Prism.Events;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class CollectionListViewModel : ListViewModel<CollectionForList>
    {
        protected override string EditPage => Pages.CollectionEdit;

        /// <summary>
        /// Once items are loaded, the events keep them current, so returning to this page does not
        /// query again.
        /// </summary>
        protected override bool RefreshOnNavigatedTo => this.Items == null || this.Items.Count == 0;

        public CollectionListViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator)
            : base(navigationService, dataRepository, eventAggregator)
        {
            // These handlers are removed in DisposeViewModel, so both pairs must stay in step.
            SubscribeEvent<CollectionSavedEvent, Collection>(OnListItemUpdated);
            SubscribeEvent<CollectionDeletedEvent, string>(OnListItemDeleted);
        }

        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<CollectionSavedEvent, Collection>(OnListItemUpdated);
            UnsubscribeEvent<CollectionDeletedEvent, string>(OnListItemDeleted);
        }

        private void OnListItemUpdated(Collection item)
        {
            // Only the name and description are copied from the saved item. Any other fields of
            // the list entry are left as they were.
            var listItem = GetOrCreateItem(item);

            listItem.Name = item.Name;
            listItem.Description = item.Description;
        }

        private void OnListItemDeleted(string itemId)
        {
            // The deleted event carries only the Id, which is enough to remove the entry.
            DeleteItem(itemId);
        }

        protected async override Task<IEnumerable<CollectionForList>> GetItems()
        {
            return await this.DataRepository.GetCollectionsWithBoardGameCountInNameAsync();
        }
    }
}
