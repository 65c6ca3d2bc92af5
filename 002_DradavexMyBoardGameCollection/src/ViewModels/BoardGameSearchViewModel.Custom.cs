/*
 * Drives the board game search and discover screen, which has four modes: free or filtered search,
 * a best list, a top played list and a popular list. One of the IsSearchActive, IsBestActive,
 * IsPopularActive or IsTopPlayedActive flags selects the mode, and GetItems uses that flag to pick
 * which cloud call fills the list. Each result is coloured by matching it against a cached list of
 * games already in the user's collections, and the event handlers drop that cache whenever local
 * data changes. SearchOptions is shared by the query box, the filter popup, search history and
 * paging, and it is only created in OnNavigatedTo. Navigation also handles barcode results, filter
 * popup results and a periodic prompt asking for a rating or feedback.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Prism.Common;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.Controls.Objects.HighlightedObjects;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Helpers;
using Dradavex.MyBoardGameCollection.Interfaces;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.Models.Extended;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
	public class BoardGameSearchViewModel : ListViewModel<BoardGameForSearch>, ITitle
	{
		private readonly BoardGameGeekCloudService _cloudService;

		/// <summary>
		/// Cache of local games with their collection colours, used by ResolveBackgroundColor. Null
		/// means stale: it is reloaded on the next colour pass, and every event handler below sets
		/// it back to null.
		/// </summary>
		private List<BoardGameBasicWithCollectionColor> BoardGamesInCollections { get; set; }

		public Action<string> OnTitleUpdated { get; set; }

		public string Title => AppResources.SearchAndDiscover;

		public bool ShowHelpText
		{
			get => GetValue<bool>(nameof(ShowHelpText));
			set
			{
				// ShowNoResults reads this value, so its change is raised as well.
				SetValue(value, nameof(ShowHelpText));
				RaisePropertyChanged(nameof(ShowNoResults));
			}
		}

		public override bool IsRefreshing
		{
			get => GetValue<bool>(nameof(IsRefreshing));
			set
			{
				SetValue(value, nameof(IsRefreshing));
				RaisePropertyChanged(nameof(ShowNoResults));
			}
		}

		public bool HasAdvancedSearch => SearchOptions?.HasAdvancedSearch ?? false;

		public bool HasSearch => SearchOptions?.HasSearch ?? false;

		/// <summary>
		/// Describes only the advanced filters: the options are turned into a history item and its
		/// Query is cleared before formatting. Null when there are no options, no advanced filters,
		/// or the conversion yields nothing.
		/// </summary>
		public string AdvancedFilterAsString
		{
			get
			{
				if (SearchOptions == null)
				{
					return null;
				}
				if (!SearchOptions.HasAdvancedSearch)
				{
					return null;
				}
				var historyItem = HistoryItem.ConvertFrom(SearchOptions);
				if (historyItem == null)
				{
					return null;
				}
				historyItem.Query = null;
				return historyItem.ToString();
			}
		}

		public override IList<BoardGameForSearch> Items
		{
			get => GetValue<ObservableCollection<BoardGameForSearch>>(nameof(Items));
			set
			{
				SetValue<IList<BoardGameForSearch>>(value, nameof(Items));
				RaisePropertyChanged(nameof(ShowNoResults));
			}
		}

		public bool ShowNoResults
		{
			get
			{
				// No-results shows only while no refresh is running and either the help text is
				// hidden or another mode is active. Example: on the search tab with help text
				// shown, it stays false even when Items is empty, so the help text is shown in its
				// place.
				if (!IsRefreshing && (!ShowHelpText || !IsSearchActive))
				{
					return Items == null || Items.Count == 0;
				}
				return false;
			}
		}

		public string SearchQuery
		{
			get => SearchOptions?.Query;
			set
			{
				if (SearchOptions != null)
				{
					SearchOptions.Query = value;
				}
				// Help text shows when the query is empty or there are no items yet. Example:
				// typing "catan" while Items is null still keeps the help text, and clearing the
				// query also drops the current items.
				ShowHelpText = Items == null || string.IsNullOrEmpty(value);
				if (ShowHelpText)
				{
					Items = null;
				}
				RaisePropertyChanged(nameof(HasSearch));
				RaisePropertyChanged(nameof(SearchQuery));
			}
		}

		public SearchOptions SearchOptions
		{
			get => GetValue<SearchOptions>(nameof(SearchOptions));
			set => SetValue(value, nameof(SearchOptions));
		}

		public bool IsSearchActive
		{
			get => GetValue<bool>(nameof(IsSearchActive));
			set
			{
				SetValue(value, nameof(IsSearchActive));
				RaisePropertyChanged(nameof(ShowNoResults));
			}
		}

		public bool IsPopularActive
		{
			get => GetValue<bool>(nameof(IsPopularActive));
			set => SetValue(value, nameof(IsPopularActive));
		}

		public bool IsBestActive
		{
			get => GetValue<bool>(nameof(IsBestActive));
			set => SetValue(value, nameof(IsBestActive));
		}

		public bool IsTopPlayedActive
		{
			get => GetValue<bool>(nameof(IsTopPlayedActive));
			set => SetValue(value, nameof(IsTopPlayedActive));
		}

		public ICommand ShowSearchCommand => GetCommand(async () => await ShowSearch(), nameof(ShowSearchCommand));

		public ICommand ShowPopularCommand => GetCommand(ShowPopular, nameof(ShowPopularCommand));

		public ICommand ShowBestCommand => GetCommand(ShowBest, nameof(ShowBestCommand));

		public ICommand ShowTopPlayedCommand => GetCommand(ShowTopPlayed, nameof(ShowTopPlayedCommand));

		public ICommand GoToBoardGameGeekCommand => GetCommand(async () => await Helper.OpenBrowser("https://boardgamegeek.com/"), nameof(GoToBoardGameGeekCommand));

		/// <summary>
		/// Paging only starts after a first page exists; LoadMore repeats the same check.
		/// </summary>
		public ICommand LoadMoreCommand => GetCommand(async () =>
		{
			if (Items != null && Items.Count > 0)
			{
				await LoadMore();
			}
		}, nameof(LoadMoreCommand));

		public ICommand SyncFromBoardGameGeekCommand => GetCommand(async () => await SyncFromBoardGameGeek(), nameof(SyncFromBoardGameGeekCommand));

		public ICommand ShowFilterCommand => GetCommand(async () =>
		{
			TrackEvent("BoardgameSearch.ShowFilter", new Dictionary<string, string>());
			// The options travel to the popup as a serialized string. The popup's answer comes
			// back through CheckForSearchOptionsUpdated.
			await NavigateToAsync(Popup.SearchFilter, new NavigationParameters
			{
				{ PopupParams.SearchFilter.Options, Helper.ToString<SearchOptions>(SearchOptions) }
			});
		}, nameof(ShowFilterCommand));

		/// <summary>
		/// Setting SearchQuery to null also clears the query inside SearchOptions, so
		/// ClearAllButQuery leaves the options fully empty.
		/// </summary>
		public ICommand ClearSearchCommand => GetCommand(() =>
		{
			Items = null;
			ShowHelpText = true;
			SearchQuery = null;
			SearchOptions.ClearAllButQuery();
			RaisePropertyChanged(nameof(SearchOptions));
			RaisePropertyChanged(nameof(AdvancedFilterAsString));
			RaisePropertyChanged(nameof(HasAdvancedSearch));
			RaisePropertyChanged(nameof(HasSearch));
		}, nameof(ClearSearchCommand));

		public ICommand SearchCommand => GetCommand(async () =>
		{
			// In search mode this prepares and records the search. The refresh itself is requested
			// through IsRefreshing and not by calling Refresh here.
			if (IsSearchActive)
			{
				// A new search always starts again from the first page, and the advanced flag
				// follows whether any filter is currently set.
				SearchOptions.Page = 1;
				SearchOptions.IsAdvancedSearch = SearchOptions.HasAdvancedSearch;
				if (SearchOptions.HasSearch)
				{
					IsRefreshing = true;
					SearchHistory.Push(SearchOptions);
				}
				else
				{
					Items = null;
					ShowHelpText = true;
				}
				RefreshHistoryItems();
				RaisePropertyChanged(nameof(ShowHistoryIcon));
				RaisePropertyChanged(nameof(AdvancedFilterAsString));
				RaisePropertyChanged(nameof(HasAdvancedSearch));
				RaisePropertyChanged(nameof(HasSearch));
			}
			else
			{
				// The other modes do not use the query, so they simply reload with force.
				await Refresh(true).ConfigureAwait(false);
			}
		}, nameof(SearchCommand));

		public HistoryItem SelectedHistoryItem
		{
			get => GetValue<HistoryItem>(nameof(SelectedHistoryItem));
			set => SetValue(value, nameof(SelectedHistoryItem));
		}

		public ICommand HistoryItemSelectedCommand => GetCommand<object>(o => OnHistoryItemSelected(o as HistoryItem), nameof(HistoryItemSelectedCommand));

		/// <summary>
		/// Falls back to the bound SelectedHistoryItem when the command has no parameter. It loads
		/// the entry into the shared options, raises every property that depends on them, and then
		/// asks for a refresh.
		/// </summary>
		private void OnHistoryItemSelected(HistoryItem historyItem)
		{
			if (historyItem == null)
			{
				historyItem = SelectedHistoryItem;
			}
			if (historyItem == null)
			{
				return;
			}
			historyItem.LoadInto(SearchOptions);
			RaisePropertyChanged(nameof(HasSearch));
			RaisePropertyChanged(nameof(HasAdvancedSearch));
			RaisePropertyChanged(nameof(SearchQuery));
			RaisePropertyChanged(nameof(AdvancedFilterAsString));
			IsRefreshing = true;
			// The selection is cleared later on the main thread, so the list does not stay
			// highlighted on the chosen entry.
			Device.BeginInvokeOnMainThread(() => SelectedHistoryItem = null);
		}

		public bool ShowHistoryIcon => SearchHistory.HasHistoryItems();

		public List<HistoryItem> HistoryItems
		{
			get => GetValue<List<HistoryItem>>(nameof(HistoryItems));
			set => SetValue(value, nameof(HistoryItems));
		}

		public ICommand HistoryCommand => GetCommand(async () =>
		{
			var items = SearchHistory.GetHistoryItems();
			// The popup works on display strings, so the choice is mapped back to its entry by
			// position. If two entries have the same text, the first one wins. A cancelled or
			// unknown choice gives an index outside the list and changes nothing.
			var itemArray = items.Select(x => x.ToString()).ToArray();
			var selected = await ShowSingleSelectPopup("Search", itemArray);
			var index = itemArray.IndexOf(selected);
			if (index >= 0 && index < items.Count)
			{
				items[index].LoadInto(SearchOptions);
				RaisePropertyChanged(nameof(HasSearch));
				RaisePropertyChanged(nameof(HasAdvancedSearch));
				RaisePropertyChanged(nameof(SearchQuery));
				RaisePropertyChanged(nameof(AdvancedFilterAsString));
				IsRefreshing = true;
			}
		}, nameof(HistoryCommand));

		public ICommand BarcodeCommand => GetCommand(async () =>
		{
			if (!Helper.HasInternet())
			{
				await UserDialogs.AlertAsync(new AlertConfig
				{
					Message = AppResources.NoInternet,
					OkText = AppResources.Ok.ToUpperInvariant()
				});
				return;
			}
			TrackEvent("BoardgameSearch.BarcodeScanning", new Dictionary<string, string>());
			// The scanner popup opens only after camera permission is granted; its result comes
			// back as the "barcode" navigation parameter.
			if (await this.CheckPermissionAsync<Permissions.Camera>())
			{
				await NavigateToAsync(Popup.BarcodeScan);
			}
		}, nameof(BarcodeCommand));

		public ICommand ItemHoldCommand => GetCommand<BoardGameForSearch>(async item => await OnItemHold(item), nameof(ItemHoldCommand));

		public ICommand HighlightedGameSelectedCommand => GetCommand<object>(async o => await OnHighlightedGameSelected((HighlightedGame)o), nameof(HighlightedGameSelectedCommand));

		public Action ForceLayoutUpdate { get; set; }

		public BoardGameSearchViewModel(
			INavigationService navigationService,
			DataRepository dataRepository,
			IEventAggregator eventAggregator,
			IUserDialogs userDialogs,
			BoardGameGeekCloudService cloudService)
			: base(navigationService, dataRepository, eventAggregator, userDialogs)
		{
			// The search tab starts as the active mode with the help text visible. SearchOptions
			// stays null until the first OnNavigatedTo.
			_cloudService = cloudService;
			IsSearchActive = true;
			ShowHelpText = true;
		}

		protected override void InitializeViewModel()
		{
			// Every subscription here must have a matching unsubscribe in DisposeViewModel with
			// the same handler.
			SubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
			SubscribeEvent<SyncBoardGameChangesEvent>(OnSyncBoardGameChanges);
			SubscribeEvent<SyncCollectionChangesEvent>(OnSyncCollectionChanges);
			SubscribeEvent<CollectionSavedEvent, Collection>(OnCollectionSaved);
			SubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameSaved);
			SubscribeEvent<BoardGameDeletedEvent, string>(OnBoardGameDeleted);
		}

		protected override void DisposeViewModel()
		{
			UnsubscribeEvent<DatabaseRefreshEvent>(OnDatabaseRefresh);
			UnsubscribeEvent<SyncBoardGameChangesEvent>(OnSyncBoardGameChanges);
			UnsubscribeEvent<SyncCollectionChangesEvent>(OnSyncCollectionChanges);
			UnsubscribeEvent<CollectionSavedEvent, Collection>(OnCollectionSaved);
			UnsubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameSaved);
			UnsubscribeEvent<BoardGameDeletedEvent, string>(OnBoardGameDeleted);
		}

		private void OnCollectionSaved(Collection x)
		{
			BoardGamesInCollections = null;
			Refresh().ConfigureAwait(false);
		}

		private async void OnBoardGameSaved(BoardGame x)
		{
			BoardGamesInCollections = null;
			// The saved game is updated in place and the list is not reloaded. Its background
			// takes its collection's colour when the game is in a list and has a collection.
			var item = Items?.FirstOrDefault(bg => bg.CloudId == x.CloudId);
			if (item != null && !string.IsNullOrEmpty(x.CollectionId))
			{
				var collection = await DataRepository.GetByIdAsync<Collection>(x.CollectionId);
				if (collection != null)
				{
					item.BackgroundColor = collection.Color;
				}
			}
		}

		private void OnBoardGameDeleted(string boardgameId)
		{
			BoardGamesInCollections = null;
			// Reruns the current mode so the colouring no longer shows the deleted game.
			SearchCommand?.Execute(null);
		}

		private void OnDatabaseRefresh()
		{
			BoardGamesInCollections = null;
			// The first database access publishes this before the tab's first navigation sets SearchOptions.
			if (SearchOptions != null)
				SearchCommand?.Execute(null);
		}

		private void OnSyncBoardGameChanges()
		{
			BoardGamesInCollections = null;
		}

		private void OnSyncCollectionChanges()
		{
			BoardGamesInCollections = null;
		}


		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			// The barcode check schedules its work and returns false, so navigation handling
			// continues below it.
			if (CheckForBarcodeScanned(parameters))
			{
				return;
			}

			// A filter popup result replaces the options and starts a search, so the rest of the
			// setup is skipped.
			if (CheckForSearchOptionsUpdated(parameters))
			{
				return;
			}

			if (SearchOptions == null)
			{
				SearchOptions = new SearchOptions();
			}

			var launchCount = AppSettings.LaunchCount;
			// Asks on every twentieth launch (20, 40, ...) until the user has rated or sent
			// feedback. AskEnjoyingApp raises LaunchCount, for example 20 becomes 21, so later
			// navigations in the same session no longer hit the multiple.
			if (AppSettings.LaunchCount > 0 && launchCount % 20 == 0 && !AppSettings.HasRatedOrFeedback)
			{
				AskEnjoyingApp();
			}

			RefreshHistoryItems();
		}

		private bool CheckForBarcodeScanned(INavigationParameters parameters)
		{
			if (parameters == null || parameters.Count == 0)
			{
				return false;
			}

			string barcode;
			if (this.HasParameterValue(parameters, "barcode", out barcode) && !string.IsNullOrEmpty(barcode))
			{
				// Runs on the main thread because it changes bound properties and shows dialogs.
				// ClearSearchCommand runs first so that old filters do not narrow the barcode
				// search.
				Device.BeginInvokeOnMainThread(async () =>
				{
					ClearSearchCommand?.Execute(null);
					ShowHelpText = false;
					var title = await BarcodeHelper.TranslateBarcode(barcode);
					// The barcode is first turned into a title. If none is found, the user is
					// asked to type one, and a typed title is posted back together with the
					// barcode.
					SearchQuery = BarcodeHelper.CleanUp(title);
					if (string.IsNullOrEmpty(SearchQuery))
					{
						var result = await UserDialogs.PromptAsync(new PromptConfig
						{
							CancelText = AppResources.Cancel,
							OkText = AppResources.Ok,
							Message = AppResources.BarcodeNotFoundPleaseEnterBoardGameTitle
						});

						if (!string.IsNullOrEmpty(result.Text))
						{
							BarcodeHelper.PostNewBarcode(barcode, result.Text);
							SearchQuery = result.Text;
						}
						else
						{
							SearchQuery = null;
						}
					}
					IsRefreshing = true;
				});
			}
			return false;
		}

		private bool CheckForSearchOptionsUpdated(INavigationParameters parameters)
		{
			if (parameters != null)
			{
				// The parameter holds options serialized by ShowFilterCommand, and they are
				// deserialized into a new SearchOptions instance.
				if (parameters.ContainsKey(PopupParams.SearchFilter.Options))
				{
					SearchOptions = Helper.ToObject<SearchOptions>(parameters.GetValue<string>(PopupParams.SearchFilter.Options));
					RaisePropertyChanged(nameof(AdvancedFilterAsString));
					SearchCommand?.Execute(null);
					return true;
				}
			}
			return false;
		}

		private void RefreshHistoryItems()
		{
			// Clearing to null first means the second assignment always differs from the stored
			// value, even when the same list instance comes back.
			HistoryItems = null;
			HistoryItems = SearchHistory.GetHistoryItems();
		}

		private void AskEnjoyingApp()
		{
			TrackEvent("BoardgameSearch.AskEnjoyingApp", new Dictionary<string, string>
			{
				{ nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString() }
			});

			// Raised before the dialog appears, so the launch count is no longer a multiple of 20
			// for the rest of this session.
			AppSettings.LaunchCount += 1;
			UserDialogs.Confirm(new ConfirmConfig
			{
				Message = AppResources.AreYouEnjoyingTheApp,
				CancelText = AppResources.No,
				OkText = AppResources.Yes,
				OnAction = isYes =>
				{
					if (isYes)
					{
						AskForRating();
					}
					else
					{
						AskToEmail();
					}
				}
			});
		}

		private void AskToEmail()
		{
			TrackEvent("BoardgameSearch.AskEnjoyingApp.AskToEmail", new Dictionary<string, string>
			{
				{ nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString() }
			});

			UserDialogs.Confirm(new ConfirmConfig
			{
				Message = AppResources.WantToLetUsKnowWhy,
				CancelText = AppResources.No,
				OkText = AppResources.Yes,
				OnAction = async isYes =>
				{
					if (isYes)
					{
						TrackEvent("BoardgameSearch.AskEnjoyingApp.AskToEmail.Yes", new Dictionary<string, string>
						{
							{nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString()}
						});

						// The flag is set before the mail is opened, so the periodic prompt stops
						// even if the mail is never sent.
						AppSettings.HasRatedOrFeedback = true;
						await Helper.SendEmail("feedback@support.example", "My Board Game Collection feedback");
					}
					else
					{
						TrackEvent("BoardgameSearch.AskEnjoyingApp.AskToEmail.No", new Dictionary<string, string>
						{
							{nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString()}
						});
					}
				}
			});
		}

		private void AskForRating()
		{
			TrackEvent("BoardgameSearch.AskEnjoyingApp.AskForRating", new Dictionary<string, string>
			{
				{ nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString() }
			});

			UserDialogs.Confirm(new ConfirmConfig
			{
				Message = AppResources.WantToLeaveRating,
				CancelText = AppResources.No,
				OkText = AppResources.Yes,
				OnAction = isYes =>
				{
					if (isYes)
					{
						TrackEvent("BoardgameSearch.AskEnjoyingApp.AskForRating.Yes", new Dictionary<string, string>
						{
							{nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString()}
						});

						AppSettings.HasRatedOrFeedback = true;
						Helper.OpenRatingUrl();
					}
					else
					{
						TrackEvent("BoardgameSearch.AskEnjoyingApp.AskForRating.No", new Dictionary<string, string>
						{
							{nameof(AppSettings.LaunchCount), AppSettings.LaunchCount.ToString()}
						});
					}
				}
			});
		}

		private async Task SyncFromBoardGameGeek()
		{
			var result = await UserDialogs.PromptAsync(new PromptConfig {
				Message = AppResources.BoardGameGeekUsername,
				Text = AppSettings.BoardGameGeekUsername,
				Placeholder = AppResources.Username,
				OkText = AppResources.SyncFromBGG
			});

			string username = result?.Text;

			if (!result.Ok || string.IsNullOrEmpty(username))
			{
				return;
			}

			// The entered username is saved so the prompt is prefilled with it next time.
			if (!string.Equals(username, AppSettings.BoardGameGeekUsername))
			{
				AppSettings.BoardGameGeekUsername = username;
			}

			TrackEvent("BoardgameSearch.SyncFromBoardGameGeek", new Dictionary<string, string>
			{
				{"username", username}
			});

			var progressDialog = UserDialogs.Loading();
			progressDialog.Title = "BoardGameGeek";
			progressDialog.Show();
			// The import runs on a thread pool thread, and this method returns before the import
			// finishes. Progress text and hiding the dialog are passed to the main thread because
			// they touch the UI.
			ThreadPool.QueueUserWorkItem(async state =>
			{
				try
				{
					await ImportHelper.SyncFromBoardGameGeek(username, DataRepository, EventAggregator, s => Device.BeginInvokeOnMainThread(() => progressDialog.Title = s));
				}
				catch (Exception e)
				{
					// Import errors are reported and logged but not shown to the user; the finally
					// block still closes the progress dialog.
					Crashes.TrackError(e);
					Log("ERROR - " + e);
				}
				finally
				{
					Device.BeginInvokeOnMainThread(progressDialog.Hide);
				}
			});
		}

		protected override async Task OnItemSelected(BoardGameForSearch item = null)
		{
			// A null argument means the call came from the bound selection, so SelectedItem is
			// used.
			if (item == null)
			{
				item = SelectedItem;
			}
			if (item == null)
			{
				return;
			}

			Helper.StartStopwatch();

			var navigationParams = new NavigationParameters
			{
				{"cloudid", item.CloudId},
				{"name", item.Name},
				{"year", item.Year}
			};
			await NavigateToAsync(Pages.BoardGame, navigationParams);
			// The selection is cleared after navigation, on the main thread.
			Device.BeginInvokeOnMainThread(() => SelectedItem = null);
		}

		private async Task OnItemHold(BoardGameForSearch searchItem)
		{
			TrackEvent("BoardgameSearch.OnItemHold", new Dictionary<string, string>
			{
				{"cloud-id", searchItem.CloudId},
				{"name", searchItem.Name}
			});

			var config = new ActionSheetConfig()
			{
				UseBottomSheet = true,
				Options = new List<ActionSheetOption>(),
				Title = AppResources.Add_To
			};
			// Offers one option for each collection, ordered by name. Picking one fetches the
			// game's full details from the cloud, converts them into a local BoardGame, assigns
			// the collection and upserts it.
			var collections = await DataRepository.GetAsync<Collection>(orderBy:x => x.Name);

			foreach (var collection in collections)
			{
				config.Options.Add(new ActionSheetOption(collection.Name, async () =>
				{
					var boardgame = await (await _cloudService.GetDetailAsBoardGameForDetailAsync(DataRepository, searchItem.CloudId))
						.ConvertCloudObjectsToBoardGame(DataRepository);
					boardgame.CollectionId = collection.Id;
					var result = await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame);
					if (result.IsSucces)
					{
						ShowToast(string.Format(AppResources.ItemAddedToCollection, boardgame.Name), 4);
					}
					else
					{
						await ShowInfoPopupAsync("Unexpected Error", string.Format(AppResources.ItemFailedToAddToCollection, boardgame.Name, result.ErrorMessage));
					}
				}));

			}

			UserDialogs.ActionSheet(config);
		}

		/// <summary>
		/// A highlight with its own Url opens in the browser; otherwise it opens the detail page
		/// built from its BoardGameGeek id and title. In both cases the ActionUrl is then called
		/// with its ActionType.
		/// </summary>
		private async Task OnHighlightedGameSelected(HighlightedGame highlightedGame)
		{
			TrackEvent("BoardgameSearch.Highlighted", new Dictionary<string, string>
			{
				{"cloud-id", highlightedGame.BoardGameGeekId },
				{"language-code", highlightedGame.LanguageTwoLetterCode },
				{"name", highlightedGame.Title },
				{"system-language-code", Helper.GetSystemLanguageTwoLetterCode() }
			});

			if (!string.IsNullOrEmpty(highlightedGame.Url))
			{
				await Helper.OpenBrowser(highlightedGame.Url);
			}
			else
			{
				await OnItemSelected(new BoardGameForSearch
				{
					CloudId = highlightedGame.BoardGameGeekId, Name = highlightedGame.Title
				});
			}

			await Helper.CallUrl(highlightedGame.ActionUrl, highlightedGame.ActionType);
		}

		private async Task ShowSearch()
		{
			DeactivateAll();
			IsSearchActive = true;
			// A forced refresh. If nothing comes back, for example because the query is empty, the
			// help text is shown again.
			await Refresh(force: true);
			if ((Items == null || Items.Count == 0))
			{
				ShowHelpText = true;
			}
		}

		private void ShowPopular()
		{
			DeactivateAll();
			IsPopularActive = true;
			// Each mode switch resets paging to page 1 before asking for a refresh.
			SearchOptions.Page = 1;
			IsRefreshing = true;
		}

		private void ShowBest()
		{
			DeactivateAll();
			IsBestActive = true;
			SearchOptions.Page = 1;
			IsRefreshing = true;
		}

		private void ShowTopPlayed()
		{
			DeactivateAll();
			IsTopPlayedActive = true;
			SearchOptions.Page = 1;
			IsRefreshing = true;
		}

		private void DeactivateAll()
		{
			// A flag is written only when it is true, so each setter, and the ShowNoResults
			// notification from IsSearchActive, fires only on a real change.
			if (IsSearchActive)
			{
				IsSearchActive = false;
			}
			if (IsPopularActive)
			{
				IsPopularActive = false;
			}
			if (IsBestActive)
			{
				IsBestActive = false;
			}
			if (IsTopPlayedActive)
			{
				IsTopPlayedActive = false;
			}
		}

		protected override bool ReplaceItems()
		{
			// For the paged modes, a page after the first is not treated as a full replacement of
			// the list. Popular has no paging and always goes to the base rule.
			if ((IsSearchActive || IsBestActive || IsTopPlayedActive) && SearchOptions.Page > 1)
			{
				return false;
			}

			return base.ReplaceItems();
		}

		private async Task LoadMore()
		{
			// The popular list is fetched without a page number, so load-more does nothing in that
			// mode.
			if (!IsPopularActive)
			{
				if (Items?.Count > 0)
				{
					// The next page number is set before Refresh(false), and ReplaceItems reads it
					// during that refresh.
					SearchOptions.Page += 1;
					await Refresh(false);
				}
			}
		}

		protected override async Task<IEnumerable<BoardGameForSearch>> GetItems()
		{
			if (!Helper.HasInternet())
			{
				await UserDialogs.AlertAsync(new AlertConfig
				{
					Message = AppResources.NoInternet,
					OkText = AppResources.Ok.ToUpperInvariant()
				});
				return null;
			}

			// The mode flags are checked in a fixed order: search, best, popular, top played. Any
			// exception is reported and gives a null result, and IsRefreshing is reset in the
			// finally block.
			ShowHelpText = false;
			try
			{
				if (IsSearchActive)
				{
					return await SearchItems();
				}
				if (IsBestActive)
				{
					return await BestItems();
				}
				if (IsPopularActive)
				{
					return await PopularItems();
				}
				if (IsTopPlayedActive)
				{
					return await TopPlayedItems();
				}
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return null;
			}
			finally
			{
				IsRefreshing = false;
			}
			return null;
		}

		private async Task<IEnumerable<BoardGameForSearch>> SearchItems()
		{
			// With no query or filter, the help text comes back in place of a request.
			if (!SearchOptions.HasSearch)
			{
				ShowHelpText = true;
				return null;
			}

			// On the first page the old results are cleared before the request starts; later pages
			// keep them.
			if (SearchOptions.Page <= 1)
			{
				Items = null;
			}

			Helper.LogDebug("SearchItems");
			TrackEvent("BoardgameSearch.Query", new Dictionary<string, string>
			{
				{"search-text", SearchOptions.Query},
				{"is-advanced-search", SearchOptions.IsAdvancedSearch.ToString() },
				{"categories", SearchOptions.CategoriesAsString },
				{"types", SearchOptions.TypesAsString },
				{"mechanics", SearchOptions.MechanicsAsString },
				{"min-players", SearchOptions.MinPlayersAsString },
				{"max-players", SearchOptions.MaxPlayersAsString },
				{"min-weight", SearchOptions.MinWeightAsString },
				{"max-weight", SearchOptions.MaxWeightAsString },
				{"min-age", SearchOptions.MinAgeAsString },
				{"published-year", SearchOptions.PublishedYearAsString }
			});
			// GetSearchOptionsAsCloud may also rewrite fields of SearchOptions, such as clamped
			// players or dot-formatted weights.
			var result = await _cloudService.SearchAsync(GetSearchOptionsAsCloud());
			if (!result.IsSuccess)
			{
				await ShowInfoPopupAsync("Unexpected Error", result.ErrorMessage ?? "");
				return null;
			}

			return await ResolveBackgroundColor(DataRepository,
				result.Results.MapToList<BoardGameToSearchFromSearchResultConverter, SearchResultItem, BoardGameForSearch>());
		}

		private async Task<IEnumerable<BoardGameForSearch>> BestItems()
		{
			TrackEvent("BoardgameSearch.SearchBest");
			Helper.LogDebug("BestItems");

			var result = await _cloudService.GetBestAsync(SearchOptions?.Page ?? 1);
			if (!result.IsSuccess)
			{
				await ShowInfoPopupAsync("Unexpected Error", result.ErrorMessage ?? "");
				return null;
			}

			return await ResolveBackgroundColor(DataRepository,
				result.Items.MapToList<BoardGameToSearchFromBestResultConverter, BestResultItem, BoardGameForSearch>());
		}

		protected async Task<IEnumerable<BoardGameForSearch>> TopPlayedItems()
		{
			TrackEvent("BoardgameSearch.SearchTopPlayed");
			Helper.LogDebug("TopPlayedItems");

			var result = await _cloudService.GetTopPlayedAsync(SearchOptions?.Page ?? 1);
			if (!result.IsSuccess)
			{
				await ShowInfoPopupAsync("Unexpected Error", result.ErrorMessage ?? "");
				return null;
			}

			return await ResolveBackgroundColor(DataRepository,
				result.Items.MapToList<BoardGameToSearchFromTopPlayedResultConverter, TopPlayedResultItem, BoardGameForSearch>());
		}

		/// <summary>
		/// The list is cleared before fetching. The popular call takes no page, so each fetch is a
		/// full list.
		/// </summary>
		private async Task<IEnumerable<BoardGameForSearch>> PopularItems()
		{
			Items = null;
			TrackEvent("BoardgameSearch.SearchHot");
			Helper.LogDebug("PopularItems");

			var result = await _cloudService.GetHotAsync();
			if (!result.IsSuccess)
			{
				await ShowInfoPopupAsync("Unexpected Error", result.ErrorMessage ?? "");
				return null;
			}

			return await ResolveBackgroundColor(DataRepository,
				result.Items.MapToList<BoardGameToSearchFromPopularResultConverter, HotResultItem, BoardGameForSearch>());
		}

		/// <summary>
		/// Sets each item's BackgroundColor from the collection it belongs to. Items with no match
		/// keep their current colour. The list is changed in place and returned.
		/// </summary>
		private async Task<List<T>> ResolveBackgroundColor<T>(DataRepository dataRepository, List<T> items)
			where T : BoardGameBase
		{
			var stopwatch = Stopwatch.StartNew();
			try
			{
				if (BoardGamesInCollections == null)
				{
					BoardGamesInCollections = await dataRepository.GetBoardGamesWithCollectionColor();
				}
				Helper.LogDebug($"ResolveBackgroundColor, after db load: {stopwatch.ElapsedMilliseconds}ms.");

				Func<string, string, string, string> getColor = (cloudId, name, publishedYearAsString) =>
				{
					string color = null;
					if (!string.IsNullOrEmpty(cloudId))
					{
						// The first rule matches on cloud id, ignoring case.
						color = BoardGamesInCollections.FirstOrDefault(x =>
							string.Equals(x.CloudId, cloudId, StringComparison.OrdinalIgnoreCase))
							?.BackgroundColorAsHex;
					}
					if (color != null)
					{
						return color;
					}
					// A year that cannot be parsed becomes 0, and 0 means unknown on either side.
					if (!int.TryParse(publishedYearAsString, out var publishedYear))
					{
						publishedYear = 0;
					}
					// The fallback matches on name, ignoring case. It only applies when at least
					// one side has no cloud id, and the years must match unless either is 0.
					// Example: result "Catan", year "1995", id "13" matches a local "catan" with
					// no cloud id and year 0. A local "Catan" with id "99" does not match, because
					// both sides have ids.
					return BoardGamesInCollections.FirstOrDefault(
							x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) &&
							     (x.PublishedYear == 0 || publishedYear == 0 || x.PublishedYear == publishedYear) &&
							     (string.IsNullOrEmpty(x.CloudId) || string.IsNullOrEmpty(cloudId)))
						?.BackgroundColorAsHex;
				};

				// One ColorCache is shared across this pass, so repeated hex values are converted
				// through the same cache.
				var colorCache = new ColorCache();

				items.ForEach(x =>
				{
					var hex = getColor.Invoke(x.CloudId, x.Name, x.Year);
					if (!string.IsNullOrEmpty(hex))
					{
						x.BackgroundColor = colorCache.GetColorFromHex(hex);
					}
				});

				return items;
			}
			finally
			{
				Helper.LogDebug($"ResolveBackgroundColor: {stopwatch.ElapsedMilliseconds}ms.");
			}
		}

		private CloudSearchOptions GetSearchOptionsAsCloud()
		{
			// A simple search sends only the query and page; any filters set in the options are
			// ignored.
			if (!SearchOptions.IsAdvancedSearch)
			{ 
				return new CloudSearchOptions
				{
					Query = SearchOptions.Query,
					Page = SearchOptions.Page,
					HasAdvancedSearch = false
				};
			}

			// Values that are empty or not numeric become 0, and 0 is sent as "no limit" below.
			if (!int.TryParse(SearchOptions.MaxPlayersAsString, out var maxPlayers)) maxPlayers = 0;
			if (!int.TryParse(SearchOptions.MinPlayersAsString, out var minPlayers)) minPlayers = 0;
			if (!int.TryParse(SearchOptions.MinAgeAsString, out var minAge)) minAge = 0;
			if (!int.TryParse(SearchOptions.PublishedYearAsString, out var publishedYear)) publishedYear = 0;

			// Commas are turned into dots, and the change is written back into SearchOptions.
			// Parsing then uses en-US, so "2,5" and "2.5" both become 2.5.
			if (SearchOptions.MinWeightAsString?.IndexOf(",") >= 0)
			{
				SearchOptions.MinWeightAsString = SearchOptions.MinWeightAsString?.Replace(",", ".");
			}
			if (SearchOptions.MaxWeightAsString?.IndexOf(",") >= 0)
			{
				SearchOptions.MaxWeightAsString = SearchOptions.MaxWeightAsString?.Replace(",", ".");
			}

			if (!double.TryParse(SearchOptions.MinWeightAsString, NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("en-US"), out var minWeight)) minWeight = 0;
			if (!double.TryParse(SearchOptions.MaxWeightAsString, NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("en-US"), out var maxWeight)) maxWeight = 0;

			// Player counts are capped at 10, and min is lowered to max when both are set. The
			// corrected values are written back into SearchOptions. Example: min "12" and max "4"
			// first become 10 and 4, then min becomes 4.
			if (maxPlayers > 10)
			{
				maxPlayers = 10;
				SearchOptions.MaxPlayersAsString = maxPlayers.ToString();
			}
			if (minPlayers > 10)
			{
				minPlayers = 10;
				SearchOptions.MinPlayersAsString = minPlayers.ToString();
			}
			if (minPlayers > maxPlayers && maxPlayers > 0)
			{
				minPlayers = maxPlayers;
				SearchOptions.MinPlayersAsString = SearchOptions.MaxPlayersAsString;
			}
			// Playtime and weight follow the same rule: min is lowered to max only when max is
			// greater than 0.
			if (SearchOptions.MinPlaytime.Minutes > SearchOptions.MaxPlaytime.Minutes && SearchOptions.MaxPlaytime.Minutes > 0)
			{
				SearchOptions.MinPlaytime = SearchOptions.MaxPlaytime;
			}
			if (minWeight > maxWeight && maxWeight > 0)
			{
				minWeight = maxWeight;
				SearchOptions.MinWeightAsString = maxWeight.ToString(CultureInfo.GetCultureInfo("en-US"));
			}

			// Every value of 0 or below is sent as null. Weights are cast to int, which drops the
			// fraction, so 2.5 is sent as 2.
			return new CloudSearchOptions
			{
				SortBy = CloudSearchOptions.SortGamesBy.Default,
				Query = SearchOptions.Query,
				Mechanics = SearchOptions.Mechanics,
				Categories = SearchOptions.Categories,
				Types = SearchOptions.Types,
				MaxPlayers = maxPlayers <= 0 ? (int?)null : maxPlayers,
				MinPlayers = minPlayers <= 0 ? (int?)null : minPlayers,
				MaxPlaytime = SearchOptions.MaxPlaytime.Minutes <= 0 ? (int?)null : SearchOptions.MaxPlaytime.Minutes,
				MinPlaytime = SearchOptions.MinPlaytime.Minutes <= 0 ? (int?)null : SearchOptions.MinPlaytime.Minutes,
				PublishedYear = publishedYear <= 0 ? (int?)null : publishedYear,
				MinAge = minAge <= 0 ? (int?)null : minAge,
				MinWeight = minWeight <= 0 ? (int?)null : (int)minWeight,
				MaxWeight = maxWeight <= 0 ? (int?)null : (int)maxWeight,
				Page = SearchOptions.Page,
				HasAdvancedSearch = true
			};
		}
	}
}
