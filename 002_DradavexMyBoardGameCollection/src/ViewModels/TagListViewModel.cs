/*
 * Shows the tag list and keeps it in step with changes made elsewhere. Tag saved and tag deleted
 * events, subscribed in the constructor and unsubscribed in DisposeViewModel, update or remove
 * rows in place. The list is reloaded through GetItems only when it is null or empty on
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.TagList;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
	public class TagListViewModel : ListViewModel<TagForList>
	{
		protected override string EditPage => Pages.TagEdit;
		protected override bool RefreshOnNavigatedTo => Items == null || Items.Count == 0;

		public TagListViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator)
			: base(navigationService, dataRepository, eventAggregator)
		{
			SubscribeEvent<TagSavedEvent, Tag>(OnListItemUpdated);
			SubscribeEvent<TagDeletedEvent, string>(OnListItemDeleted);
		}

		protected override void DisposeViewModel()
		{
			UnsubscribeEvent<TagSavedEvent, Tag>(OnListItemUpdated);
			UnsubscribeEvent<TagDeletedEvent, string>(OnListItemDeleted);
		}

		void OnListItemUpdated(Tag item)
		{
			// GetOrCreateItem supplies the row, so a tag saved for the first time also gets one.
			// Only Name and Description are copied onto it.
			var listItem = GetOrCreateItem(item);
			listItem.Name = item.Name;
			listItem.Description = item.Description;
		}

		void OnListItemDeleted(string itemId)
		{
			DeleteItem(itemId);
		}

		protected override async Task<IEnumerable<TagForList>> GetItems()
		{
			// Projects each Tag onto a TagForList row, with no filter (null), ordered by Name.
			return await DataRepository.GetAsync<Tag, TagForList>(x => new TagForList { Id = x.Id, Name = x.Name, Description = x.Description }, null, x => x.Name);
		}
	}
}
