using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

using Prism.Events;
using Prism.Common;
using Prism.Navigation;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Syncfusion.SfAutoComplete.XForms;

using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Objects.Enumerations;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameEditFull;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.Views.Popups;

using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    public class BoardGameEditViewModel : ViewModelBase
    {
        private List<Tag> _tags;
        private List<Mechanic> _mechanics;
        private List<Category> _categories;
        private List<GameType> _types;
        private BoardGame _boardgame;

        private bool ShouldSave { get; set; } = true;
        public bool IgnoreChanges { get; set; } = false;
        /// <summary>
        /// The action buttons only show for a new game, after loading has finished, and not on iOS.
        /// </summary>
        public bool ShowActionButtons { get { return !IsLoading && (Item?.IsNew ?? false) && Device.RuntimePlatform != Device.iOS; } }

        public bool IsLoading
        {
            get => GetValue<bool>();
            set
            {
                SetValue(value);
                // ShowActionButtons depends on IsLoading, so it has to be re-raised whenever
                // IsLoading changes.
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }
        public string PageTitle { get => GetValue<string>(); set => SetValue(value); }
        public Color PageBackgroundColor { get => GetValue<Color>(); set => SetValue(value); }
        public BoardGameForEdit Item
        {
            get => GetValue<BoardGameForEdit>();
            set
            {
                SetValue(value);
                // The selections depend on ids held in Item, so bindings have to re-read them when
                // Item is replaced.
                RaisePropertyChanged(nameof(SelectedCollection));
                RaisePropertyChanged(nameof(SelectedParentGame));
                RaisePropertyChanged(nameof(SelectedLanguage));
            }
        }

        public BoardGame SelectedParentGame
        {
            get => GetValue<BoardGame>();
            set
            {
                if (!IgnoreChanges)
                {
                    // Only a real game (one with an Id), or null, is kept as the selection.
                    // SetParentGame still runs either way, so Item.ParentGameId always follows the
                    // value passed in.
                    if (value == null || !string.IsNullOrEmpty(value.Id))
                        SetValue(value);
                    SetParentGame(value);
                }
            }
        }
        public Collection SelectedCollection
        {
            get => GetValue<Collection>();
            set
            {
                // While IgnoreChanges is set, a value only gets through if it points at a
                // different collection than Item already holds. Echoes of the current selection
                // are dropped.
                if (!IgnoreChanges || value?.Id != Item.CollectionId)
                {
                    if (value != null)
                        SetCollection(value).ContinueWith(x => SetValue(x.Result));
                    else
                        SetValue(value);
                }
            }
        }

        public Person SelectedLoanedBy
        {
            get => GetValue<Person>();
            set
            {
                if (!IgnoreChanges || value?.Id != Item.LoanedByPersonId)
                {
                    if (value != null)
                        SetLoanedBy(value).ContinueWith(x =>
                        {
                            SetValue(x.Result);
                            // The id is also written here because this continuation runs after
                            // CheckForNew has returned the saved person.
                            Item.LoanedByPersonId = x.Result.Id;
                            // A loan date the user already set is kept. Otherwise the loan starts
                            // today.
                            if (!Item.LoanedOn.HasValue)
                            {
                                Item.LoanedOn = DateTime.Now.Date;
                            }
                        });
                    else
                    {
                        SetValue(value);
                        // Clearing the borrower also clears the loan date, so the two stay
                        // consistent.
                        Item.LoanedByPersonId = null;
                        Item.LoanedOn = null;
                    }
                }
            }
        }

        public Language SelectedLanguage
        {
            get => GetValue<Language>();
            set
            {
                if (!IgnoreChanges || value?.Id != Item.LanguageId)
                {
                    if (value != null)
                        SetLanguage(value).ContinueWith(x => SetValue(x.Result));
                    else
                        SetValue(value);
                }
            }
        }

        /// <summary>
        /// Replacing the list re-raises the selection so that the picker can match it against the
        /// new items.
        /// </summary>
        public List<Collection> Collections { get => GetValue<List<Collection>>(); set { SetValue(value); RaisePropertyChanged(nameof(SelectedCollection)); } }
        public List<BoardGame> Games { get => GetValue<List<BoardGame>>(); set { SetValue(value); RaisePropertyChanged(nameof(SelectedParentGame)); } }
        public List<string> Currencies { get => GetValue<List<string>>(); set => SetValue(value); }
        public List<Language> Languages { get => GetValue<List<Language>>(); set => SetValue(value); }
        public List<Complexity> Complexities { get => GetValue<List<Complexity>>(); set => SetValue(value); }
        public List<Person> Persons { get => GetValue<List<Person>>(); set => SetValue(value); }
        public List<LanguageDependency> LanguageDependencies { get => GetValue<List<LanguageDependency>>(); set => SetValue(value); }

        private DataRepository DataRepository { get; }

        public System.Windows.Input.ICommand SelectImageThumbCommand => GetCommand(async () => await SelectImage(Item.ImageUrlThumb, url => Item.ImageUrlThumb = url));
        public System.Windows.Input.ICommand SelectImageCommand => GetCommand(async () => await SelectImage(Item.ImageUrl, url => Item.ImageUrl = url));
        public System.Windows.Input.ICommand SelectTagsCommand => GetCommand(async () =>
                                                                  {
                                                                      var tags = await DataRepository.GetAsync<Tag>();
                                                                      await ShowMultiSelectPopup(_tags = tags,
                                                                                                 x => x.Id,
                                                                                                 x => x.Name,
                                                                                                 Item.Tags,
                                                                                                 "tags",
                                                                                                 true);
                                                                  }); 
        public System.Windows.Input.ICommand SelectCategoriesCommand => GetCommand(async () =>
                                                                       {
                                                                           var categories = await DataRepository.GetAsync<Category>();
                                                                           await ShowMultiSelectPopup(_categories = categories,
                                                                                                      x => x.Id,
                                                                                                      x => x.Name,
                                                                                                      Item.Categories,
                                                                                                      "categories");
                                                                       });
        public System.Windows.Input.ICommand SelectMechanicsCommand => GetCommand(async () =>
                                                                      {
                                                                          var mechanics = await DataRepository.GetAsync<Mechanic>();
                                                                          await ShowMultiSelectPopup(_mechanics = mechanics,
                                                                                                     x => x.Id,
                                                                                                     x => x.Name,
                                                                                                     Item.Mechanics,
                                                                                                     "mechanics");
                                                                      });
        public System.Windows.Input.ICommand SelectTypesCommand => GetCommand(async () =>
                                                                  {
                                                                      var types = await DataRepository.GetAsync<GameType>();
                                                                      await ShowMultiSelectPopup(_types = types,
                                                                                                 x => x.Id,
                                                                                                 x => x.Name,
                                                                                                 Item.Types,
                                                                                                 "types");
                                                                  });

        public System.Windows.Input.ICommand AddCommand => GetCommand(async () => await Add());

        public System.Windows.Input.ICommand ResetOnPurchasedCommand => GetCommand(ResetOnPurchased);

        public System.Windows.Input.ICommand ShowMediaImagesCommand => GetCommand(async () => await ShowMediaImages());

        public System.Windows.Input.ICommand ShowMediaUrlsCommand => GetCommand(async () => await ShowMediaUrls());

        public System.Windows.Input.ICommand ShowMediaVideosCommand => GetCommand(async () => await ShowMediaVideos());

        public System.Windows.Input.ICommand AddMediaUrlCommand => GetCommand(async () => await AddMedia(MediaTypes.Url));

        public System.Windows.Input.ICommand AddMediaVideoCommand => GetCommand(async () => await AddMedia(MediaTypes.Video));

        public System.Windows.Input.ICommand AddMediaImageCommand => GetCommand(async () => await AddMedia(MediaTypes.Image));

        /// <summary>
        /// Copies the URL only, so the two images can still be changed separately afterwards.
        /// </summary>
        public System.Windows.Input.ICommand CopyThumbToRegularCommand => GetCommand(() => Item.ImageUrl = Item.ImageUrlThumb);

        public System.Windows.Input.ICommand CopyRegularToThumbCommand => GetCommand(() => Item.ImageUrlThumb = Item.ImageUrl);

        public System.Windows.Input.ICommand ScanBarcodeCommand => GetCommand(async() => await ScanBarcode());

        public System.Windows.Input.ICommand ClearLoanedByCommand => GetCommand(ClearLoanedBy);

        public Action OnAfterDataLoad { get; set; }
        public bool BarcodeNavigation { get; private set; } = false;

        public BoardGameEditViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator, IUserDialogs userDialogs) : base(navigationService, eventAggregator, userDialogs)
        {
            DataRepository = dataRepository;
        }

        protected override void InitializeViewModel()
        {
            // The page counts as loading until LoadFromDatabase or New clears the flag.
            IsLoading = true;
            SubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            SubscribeEvent<MediaDeletedEvent, string>(OnMediaDeleted);
        }

        protected override void DisposeViewModel()
        {
            // These unsubscribe the same handlers that InitializeViewModel subscribed.
            UnsubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            UnsubscribeEvent<MediaDeletedEvent, string>(OnMediaDeleted);
        }

        private void OnMediaUpdated(Media media)
        {
            if (media == null || Item == null)
                return;
            // Events for media of other games are ignored.
            if (media.BoardGameId != Item.Id)
                return;
            if (Item.Media == null)
                Item.Media = new ObservableCollection<Media>();
            // For media already in the list, the item is told to refresh instead of having a
            // duplicate added.
            if (Item.Media.Any(x => x.Id == media.Id))
            {
                Item.OnMediaUpdated();
            }
            else
            {
                Item.Media.Add(media);
            }
                
        }

        private void OnMediaDeleted(string mediaId)
        {
            // The loop walks backwards so that RemoveAt does not shift items that have not been
            // checked yet. Every media item with a matching id is removed.
            for (int i = Item.Media.Count - 1; i >= 0; i--)
            {
                if(Item.Media[i].Id == mediaId)
                    Item.Media.RemoveAt(i);
            }
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            ShouldSave = true;
            // Returning to this page with no parameters leaves the loaded Item as it is.
            if (parameters == null || parameters.Count == 0)
                return;

            // Popup results come back as navigation parameters. Each handled result returns early
            // so the game is not reloaded and in-progress edits are kept.
            if (CheckForBarcode(parameters))
                return;
            if (CheckForSelectedTagsUpdated(parameters))
                return;
            if (CheckForSelectedCategoriesUpdated(parameters))
                return;
            if (CheckForSelectedMechanicsUpdated(parameters))
                return;
            if (CheckForSelectedTypesUpdated(parameters))
                return;

            var gameName = GetParameterValue<string>(parameters, "name");
            var gameYear = GetParameterValue<string>(parameters, "year");

            if (!string.IsNullOrEmpty(gameName))
            {
                SetPageTitle(gameName, gameYear);
            }

            var result = await DataRepository.GetSupportingDataForBoardGameEdit();
            Collections = result.Collections.LeadWith(Models.New.COLLECTION);
            Complexities = result.Complexities;
            Currencies = result.Currencies;
            Languages = result.Languages.LeadWith(Models.New.LANGUAGE);
            LanguageDependencies = result.LanguageDependencies;
            Persons = result.Persons.LeadWith(Models.New.PERSON);
            // Titles are made unique using the collections, so that games with the same name can
            // be told apart in the parent picker.
            var games = result.Games.UniquifyTitles(Collections);

            if (HasParameterValue(parameters, "id", out string id))
            {
                // The game being edited is left out of the parent list so it cannot be chosen as
                // its own parent.
                games.RemoveAll(x => x.Id == id);
                Games = games;
                await LoadFromDatabase(id);
            }
            else
            {
                Games = games;
                New();
            }

            // This runs after LoadFromDatabase or New has created Item, because Item is replaced
            // there.
            Item.Complexities = Complexities;
        }

        private async Task SelectImage(string url, Action<string> onSelected)
        {
            var result = await UserDialogs.ActionSheetAsync(null, AppResources.Cancel, null, null, new string[] { "Search", "Url" });
            switch (result)
            {
                case "Search":
                    // Image search is a premium action, so the popup only opens through the reward
                    // tracker.
                    App.RewardTracker.DoPremiumAction(PremiumActions.ImageSearch, NavigationService, async () =>
                    {
                        var popUpPage = new SelectImageDialogPage(Item.Name);
                        popUpPage.OnImageSelected = (dialog) =>
                        {
                            onSelected(dialog.SelectedImage.Url);
                        };
                        await PopupNavigation.Instance.PushAsync(popUpPage, true);
                    });
                    break;
                case "Url":
                    var promptResult = await UserDialogs.PromptAsync(new PromptConfig()
                    {
                        CancelText = AppResources.Cancel,
                        OkText = AppResources.Ok,
                        Title = AppResources.ImageUrl,
                        Text = url
                    });
                    onSelected(promptResult.Text);
                    break;
            }
        }

        private async Task<Collection> SetCollection(Collection value)
        {
            // Setting the list to null first makes the property change even when the same list
            // instance comes back, so the picker rebuilds and shows the newly created entry.
            value = await this.CheckForNew<Collection, CollectionSavedEvent>(DataRepository, value, Collections, AppResources.Collection, AppResources.Name, x => new Collection { Name = x }, items => { Collections = null; Collections = items; });
            Item.CollectionId = value?.Id;

            return value;
        }

        private async Task<Person> SetLoanedBy(Person value)
        {
            value = await this.CheckForNew<Person, PersonSavedEvent>(DataRepository, value, Persons, AppResources.LoanedBy, AppResources.Name, x => new Person { Name = x }, items => { Persons = null; Persons = items; });
            Item.LoanedByPersonId = value?.Id;

            return value;
        }

        private async Task<Language> SetLanguage(Language value)
        {
            value = await this.CheckForNew<Language, LanguageSavedEvent>(DataRepository, value, Languages, AppResources.Language, AppResources.Name, x => new Language { Name = x }, items => { Languages = null; Languages = items; });
            Item.LanguageId = value?.Id;

            return value;
        }

        private void SetParentGame(BoardGame value)
        {
            Item.ParentGameId = value?.Id;
        }

        private async Task LoadFromDatabase(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;
            IsLoading = true;
            try
            {
                var result = await DataRepository.GetBoardGameForEditByIdAsync(id);
                // The currency falls back in order: the default currency, then the last one used,
                // then the currency for the default language. For example, with no default set and
                // "EUR" used last, "EUR" is filled in.
                if (string.IsNullOrEmpty(result.PurchasedPriceCurrency))
                    result.PurchasedPriceCurrency = AppSettings.DefaultCurrency ?? AppSettings.LastCurrencyUsed ?? CurrencyHelper.Instance.GetCurrencyForLanguageTwoLetterCode(Objects.Language.GetLanguageByCode(AppSettings.DefaultLanguageCode).TwoLetterCode);

                // The stored entity is kept so that saving maps the edits onto it instead of onto
                // a fresh object.
                _boardgame = result.Source;
                Item = result;
                SetPageTitle(Item.Name, Item.PublishedYearAsString);
                // Property updates on Item are turned on only after the loaded values have been
                // copied in.
                Item.IgnorePropertyUpdates = false;
                // The selections are set from Item's ids so that the pickers show the stored
                // values.
                if (!string.IsNullOrEmpty(Item?.CollectionId))
                {
                    SelectedCollection = Collections.FirstOrDefault(x => x.Id == Item?.CollectionId);
                }
                if (!string.IsNullOrEmpty(Item?.LoanedByPersonId))
                {
                    SelectedLoanedBy = Persons.FirstOrDefault(x => x.Id == Item?.LoanedByPersonId);

                }
                else
                    SelectedLoanedBy = null;
                if (!string.IsNullOrEmpty(Item?.LanguageId))
                {
                    SelectedLanguage = Languages.FirstOrDefault(x => x.Id == Item?.LanguageId);

                }
                else
                    SelectedLanguage = null;
                if (!string.IsNullOrEmpty(Item?.ParentGameId))
                {
                    SelectedParentGame = Games?.FirstOrDefault(x => x.Id == Item?.ParentGameId);
                }
                // Change tracking starts only after all load-time assignments, so those are not
                // counted as user changes.
                TrackChanges(Item);
                OnAfterDataLoad?.Invoke();
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void SetPageTitle(string name, string year)
        {
            // Without a year the "Edit" format uses only the name. "EditWithExtra" takes the name
            // and the year.
            if (string.IsNullOrEmpty(year))
                PageTitle = string.Format(Helper.GetTranslationText("Edit"), name);
            else
                PageTitle = string.Format(Helper.GetTranslationText("EditWithExtra"), name, year);
        }

        public override async void OnNavigatedFrom(INavigationParameters parameters)
        {
            if (BarcodeNavigation)
                return;
            if (Item == null)
                return;
            // Navigating away with parameters (to a popup or picker) is not treated as leaving the
            // screen, so nothing is saved then.
            if ((parameters?.Count ?? 0) > 0)
                return;
            // New games are only saved through Add. Existing games are saved on leave, once per
            // visit, and only when something changed.
            if (ShouldSave && HasChanges(Item) && !Item.IsNew)
            {
                await SaveChangesAsync();
                // This blocks a second save if the page is left again before OnNavigatedTo resets
                // the flag.
                ShouldSave = false;
            }

        }
        private async Task Add()
        {
            if (await SaveChangesAsync())
            {
                ShouldSave = false;
                await Close();
            }
        }

        private async Task<bool> SaveChangesAsync()
        {
            // Name and collection are both required. Without them nothing is written, and false
            // keeps Add from closing the page.
            if (string.IsNullOrEmpty(Item?.Name) || string.IsNullOrEmpty(Item.CollectionId))
            {
                ShowToast(string.Format(AppResources.AreRequired, $"{AppResources.Collection} & {AppResources.Name}"), 4);
                return false;
            }

            // From here on, the selection setters only react to values that differ from Item's
            // stored ids.
            IgnoreChanges = true;
            Log("Saving '" + Item?.Name);
            if (_boardgame == null)
                _boardgame = new BoardGame();
            // CreatedOn is restamped whenever the collection changes, which includes a first save,
            // because a new BoardGame has no collection yet.
            if (Item.CollectionId != _boardgame.CollectionId)
                _boardgame.CreatedOn = DateTime.Now;
            _boardgame = Item.Map<BoardGameEditFullToBoardGameConverter, BoardGameForEdit, BoardGame>(_boardgame);
            // A new game's picked links go in with its first save, which gives them its id.
            if (Item.IsNew)
                _boardgame.LinkItems = new (LinkTypes Type, Models.Base.Entity[] Items)[] { (LinkTypes.Tag, Item.Tags), (LinkTypes.Category, Item.Categories), (LinkTypes.Mechanic, Item.Mechanics), (LinkTypes.Type, Item.Types) }
                    .SelectMany(x => (x.Items ?? new Models.Base.Entity[0]).Select(y => new BoardGameLink { LinkType = x.Type, LinkId = y.Id })).ToList();
            // The currency is remembered so that the next game without a currency defaults to it.
            if (!string.IsNullOrEmpty(_boardgame.PurchasedPriceCurrency))
                AppSettings.LastCurrencyUsed = _boardgame.PurchasedPriceCurrency;
            await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(_boardgame);
            return true;
        }

        private void New()
        {
            // Index 0 is the "new collection" entry that LeadWith puts at the front, so index 1 is
            // the first stored collection. This needs at least one stored collection in the list.
            Item = new BoardGameForEdit { CollectionId = Collections[1].Id };
            SelectedCollection = Collections?.FirstOrDefault(x => x.Id == Item.CollectionId);
            SelectedLanguage = null;
            SelectedLoanedBy = null;
            TrackChanges(Item);
            OnAfterDataLoad?.Invoke();
            IsLoading = false;
        }

        private bool CheckForBarcode(INavigationParameters parameters)
        {
            if (parameters == null || parameters.Count == 0)
                return false;
            if (HasParameterValue(parameters, "barcode", out string barcode))
            {
                // An empty scan leaves the barcode as it is, but still counts as handled so no
                // reload happens.
                if (!string.IsNullOrEmpty(barcode))
                    Item.Barcode = barcode;
                return true;
            }

            return false;
        }
        
        private bool CheckForSelectedTagsUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters,
                                             "tags",
                                             _tags,
                                             x => x.Id,
                                             async items =>
                                                   {
                                                       // Links are written straight away by passing both
                                                       // the old and the new id lists, so only the
                                                       // difference needs inserting or deleting. A null
                                                       // list counts as no links.
                                                       await DataRepository.InsertAndDeleteBoardGameLinks(Item.Id,
                                                                                                          LinkTypes.Tag,
                                                                                                          (Item.Tags ?? new Tag[] { }).Select(x => x.Id).ToList(),
                                                                                                          items.Select(x => x.Id).ToList());
                                                       Item.Tags = items;
                                                       if (_boardgame != null)
                                                           PublishEvent<BoardGameSavedEvent, BoardGame>(_boardgame);
                                                   },
                                             async () =>
                                                   {
                                                       var result = await UserDialogs.PromptAsync(new PromptConfig()
                                                       {
                                                           Title = AppResources.Tag,
                                                           Placeholder = AppResources.Name
                                                       });
                                                       if (result.Ok)
                                                       {
                                                           await DataRepository.UpsertAsync<Tag, TagSavedEvent>(new Tag { Name = result.Text });
                                                           // The popup is reopened so its list includes the tag
                                                           // just created.
                                                           SelectTagsCommand?.Execute(null);
                                                       }
                                                   }
                                             );
        }

        private bool CheckForSelectedCategoriesUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters,
                                             "categories",
                                             _categories,
                                             x => x.Id,
                                             async items =>
                                                   {
                                                       await DataRepository.InsertAndDeleteBoardGameLinks(Item.Id,
                                                                                                          LinkTypes.Category,
                                                                                                          (Item.Categories ?? new Category[] { }).Select(x => x.Id).ToList(),
                                                                                                          items.Select(x => x.Id).ToList());
                                                       Item.Categories = items;
                                                       if (_boardgame != null)
                                                           PublishEvent<BoardGameSavedEvent, BoardGame>(_boardgame);
                                                   });
        }

        private bool CheckForSelectedMechanicsUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters,
                                             "mechanics",
                                             _mechanics,
                                             x => x.Id,
                                             async items =>
                                                   {
                                                       await DataRepository.InsertAndDeleteBoardGameLinks(Item.Id,
                                                                                                          LinkTypes.Mechanic,
                                                                                                          (Item.Mechanics ?? new Mechanic[] { }).Select(x => x.Id).ToList(),
                                                                                                          items.Select(x => x.Id).ToList());
                                                       Item.Mechanics = items;
                                                       if (_boardgame != null)
                                                           PublishEvent<BoardGameSavedEvent, BoardGame>(_boardgame);
                                                   });
        }

        private bool CheckForSelectedTypesUpdated(INavigationParameters parameters)
        {
            return CheckForMultSelectUpdated(parameters,
                                             "types",
                                             _types,
                                             x => x.Id,
                                             async items =>
                                                   {
                                                       await DataRepository.InsertAndDeleteBoardGameLinks(Item.Id,
                                                                                                          LinkTypes.Type,
                                                                                                          (Item.Types ?? new GameType[] { }).Select(x => x.Id).ToList(),
                                                                                                          items.Select(x => x.Id).ToList());
                                                       Item.Types = items;
                                                       if (_boardgame != null)
                                                           PublishEvent<BoardGameSavedEvent, BoardGame>(_boardgame);
                                                   });
        }

        private void ResetOnPurchased()
        {
            Item.PurchasedOn = DateTime.Now;
        }

        private void ClearLoanedBy()
        {
            SelectedLoanedBy = null;
        }

        private async Task ScanBarcode()
        {
            BarcodeNavigation = true;
            if(await CheckPermissionAsync<Xamarin.Essentials.Permissions.Camera>())
            {
                // Leaving for the scanner must not trigger the save-on-leave.
                ShouldSave = false;
                await NavigateToAsync(Popup.BarcodeScan);
            }
            // The flag is only reset after the scanner returns (or the permission is refused), so
            // OnNavigatedFrom skips saving while it is open.
            BarcodeNavigation = false;
        }

        protected override async Task ShowMultiSelectPopup<T>(List<T> items, Func<T, string> getId, Func<T, string> getName, T[] selectedItems, string prefix, bool showNew = false)
        {
            // Opening a multi-select popup leaves this page, and this stops that from triggering
            // the save-on-leave.
            ShouldSave = false;
            await base.ShowMultiSelectPopup(items, getId, getName, selectedItems, prefix, showNew);
        }

        private async Task ShowMediaImages()
        {
            var destination = Popup.MediaList;
            var parameters = new NavigationParameters();
            parameters.Add(PopupParams.MediaList.Title, AppResources.Images);
            parameters.Add(PopupParams.MediaList.BoardGameId, Item.Id);
            parameters.Add(PopupParams.MediaList.Type, MediaTypes.Image);

            await NavigateToAsync(destination, parameters);
        }

        private async Task ShowMediaUrls()
        {
            var destination = Popup.MediaList;
            var parameters = new NavigationParameters();
            parameters.Add(PopupParams.MediaList.Title, AppResources.Urls.ToUpperInvariant());
            parameters.Add(PopupParams.MediaList.BoardGameId, Item.Id);
            parameters.Add(PopupParams.MediaList.Type, MediaTypes.Url);

            await NavigateToAsync(destination, parameters);
        }

        private async Task ShowMediaVideos()
        {
            var destination = Popup.MediaList;
            var parameters = new NavigationParameters();
            parameters.Add(PopupParams.MediaList.Title, AppResources.Videos);
            parameters.Add(PopupParams.MediaList.BoardGameId, Item.Id);
            parameters.Add(PopupParams.MediaList.Type, MediaTypes.Video);

            await NavigateToAsync(destination, parameters);
        }

        private async Task AddMedia(MediaTypes mediaType)
        {
            var destination = Popup.MediaEdit;
            var parameters = new NavigationParameters();
            // "media" is the key under which the edit popup returns its result.
            parameters.Add(PopupParams.MediaEdit.ReturnKey, "media");
            parameters.Add(PopupParams.MediaEdit.BoardGameId, Item.Id);
            parameters.Add(PopupParams.MediaEdit.Type, mediaType);

            await NavigateToAsync(destination, parameters);
        }
    }
}
