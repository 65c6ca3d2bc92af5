/*
 * Lists the tools from a fixed list of two entries with translated names and descriptions, built
 * once in the constructor. GetItems hands back that same list. Selecting an entry opens the dice
 * page or the tracker page according to its Type, then clears the selection. The title comes from
 * the resources.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.ToolList;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
	public class ToolListViewModel : ListViewModel<ToolForList>, ITitle
	{
		private IEnumerable<ToolForList> _items;

		/// <summary>
		/// Reloads only while the list is null or empty, so the fixed entries load once.
		/// </summary>
		protected override bool RefreshOnNavigatedTo => Items == null || Items.Count == 0;
		public string Title => AppResources.Tools;
		public Action<string> OnTitleUpdated { get; set; }

		public ToolListViewModel(INavigationService navigationService, IEventAggregator eventAggregator = null, IUserDialogs userDialog = null)
			: base(navigationService, eventAggregator, userDialog)
		{
			_items = new List<ToolForList>()
			{
				new ToolForList
				{
					Type = ToolForList.Types.Dice,
					Name = Helper.GetTranslationText("Dice"),
					Description = Helper.GetTranslationText("DiceDescription"),
				},
				new ToolForList
				{
					Type = ToolForList.Types.HealthPointOrResourceTracker,
					Name = Helper.GetTranslationText("HealthPointResourceTrackerName"),
					Description = Helper.GetTranslationText("HealthPointResourceTrackerDescription"),
				},
			};
		}

		protected override Task<IEnumerable<ToolForList>> GetItems()
		{
			return Task.FromResult(_items);
		}

		protected override async Task OnItemSelected(ToolForList item)
		{
			// An item passed in takes precedence over SelectedItem. With neither, the method
			// returns and the selection stays.
			item = item ?? SelectedItem;
			if (item == null)
				return;

			switch (item.Type)
			{
				case ToolForList.Types.HealthPointOrResourceTracker:
					await NavigateToAsync(Pages.ToolHealthTracker);
					break;

				case ToolForList.Types.Dice:
					await NavigateToAsync(Pages.ToolDice);
					break;
			}

			// Runs after navigation completes, and also for a Type that has no case.
			SelectedItem = null;
		}
	}
}
