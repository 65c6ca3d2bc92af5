/*
 * Backs a filter popup for board game searches. It receives the current SearchOptions serialized
 * as a string, lets the user pick mechanics, categories and types through a separate multi-select
 * popup, and returns the edited options on apply. Each select command loads its lookup list from
 * DataRepository into a field before opening that popup. OnNavigatedTo later hands the list to
 * CheckForMultSelectUpdated when the popup returns. Apply compares the serialized options with the
 * string received on entry, so an unchanged filter closes without a result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class SearchFilterPopupViewModel : Base.ViewModelBase
	{
		public string Title { get => GetValue<string>(); set => SetValue(value); }

		public DataRepository DataRepository { get; }

		public SearchOptions SearchOptions 
		{ 
			get => GetValue<SearchOptions>(); 
			set 
			{
				SetValue(value);
				// ShowClearButton is computed from SearchOptions, so the view must be told it
				// changed whenever the options object is replaced.
				RaisePropertyChanged(nameof(ShowClearButton));
			}
		}

		public bool ShowClearButton 
		{ 
			get => SearchOptions?.HasAdvancedSearch == true; 
		}

		public ICommand SelectMechanicsCommand => GetCommand(async () =>
		{
			_mechanics = await DataRepository.GetAsync<Mechanic>(null);
			await ShowMultiSelectPopup(_mechanics, x => x.Id, x => x.Name, SearchOptions.Mechanics, "mechanics");
		});

		public ICommand SelectCategoriesCommand => GetCommand(async () =>
		{
			_categories = await DataRepository.GetAsync<Category>(null);
			await ShowMultiSelectPopup(_categories, x => x.Id, x => x.Name, SearchOptions.Categories, "categories");
		});

		public ICommand SelectTypesCommand => GetCommand(async () =>
		{
			_types = await DataRepository.GetAsync<GameType>(null);
			await ShowMultiSelectPopup(_types, x => x.Id, x => x.Name, SearchOptions.Types, "types");
		});

		public ICommand ClearCommand => GetCommand(Clear);

		public ICommand ApplyCommand => GetCommand(async() => await Apply());

		public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());


		/// <summary>
		/// Set only by the select commands. It is passed to the matching check helper when the
		/// selection popup returns.
		/// </summary>
		private List<Mechanic> _mechanics;
		private List<Category> _categories;
		private List<GameType> _types;
		/// <summary>
		/// Serialized options as received on entry, which Apply compares against. It stays null if
		/// no options parameter arrived.
		/// </summary>
		private string _originalData;


		public SearchFilterPopupViewModel(INavigationService navigationService, DataRepository dataRepository) : base(navigationService)
		{
			DataRepository = dataRepository;

			SearchOptions = new SearchOptions();
		}

		private bool CheckForSelectedMechanicsUpdated(INavigationParameters parameters) 
		{
			return CheckForMultSelectUpdated(parameters, "mechanics", _mechanics, x => x.Id, 
					items => SearchOptions.Mechanics = items);
		}

		private bool CheckForSelectedCategoriesUpdated(INavigationParameters parameters)
		{
			return CheckForMultSelectUpdated(parameters, "categories", _categories, x => x.Id,
					items => SearchOptions.Categories = items);
		}

		private bool CheckForSelectedTypesUpdated(INavigationParameters parameters)
		{
			return CheckForMultSelectUpdated(parameters, "types", _types, x => x.Id,
					items => SearchOptions.Types = items);
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			Title = "FILTER";
		
			// When a check returns true, handling stops here, so the options parameter is not read
			// again on that navigation.
			if (CheckForSelectedMechanicsUpdated(parameters))
				return;

			if (CheckForSelectedCategoriesUpdated(parameters))
				return;

			if (CheckForSelectedTypesUpdated(parameters))
				return;

			if (parameters.ContainsKey(PopupParams.SearchFilter.Options))
			{
				_originalData = parameters.GetValue<string>(PopupParams.SearchFilter.Options);
				SearchOptions = Helper.ToObject<SearchOptions>(_originalData);
			}

			// Covers the case where Helper.ToObject yields null.
			if (SearchOptions == null)
				SearchOptions = new SearchOptions();
		}


		private void Clear()
		{
			SearchOptions.Clear();
		}

		private async Task Apply()
		{
			var result = Helper.ToString(SearchOptions);
			// If no options were received on entry, _originalData is null, so any non-null
			// serialized result is passed back as a change.
			if (result != _originalData)
			{
				NavigationParameters parameters = new NavigationParameters();
				parameters.Add(PopupParams.SearchFilter.Options, result);
				await Close(parameters);
			}
			else
			{
				await Close();
			}
		}
	}
}
