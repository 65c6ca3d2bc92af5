using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using Acr.UserDialogs;
using Dradavex.MyBoardGameCollection.CloudService.BoardGameGeek;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Views;
using Dradavex.MyBoardGameCollection.Resources;

namespace Dradavex.MyBoardGameCollection.ViewModels
{
    /// <summary>
    /// View model for one board game's detail screen. It shows a game from the local database (by
    /// "id") or from the online catalogue (by "cloudid"), and drives the add, edit, delete,
    /// favourite, play-log, loan and web actions.
    /// </summary>
    public class BoardGameDetailViewModel : DetailViewModelBase
    {
        BoardGameGeekCloudService _cloudService;
        public Action OnAfterDataLoad { get; set; }
        public DataRepository DataRepository { get; }
        /// <summary>
        /// Gives "Name (Year)" when a year is known and the plain name otherwise. It is null while
        /// Item is null.
        /// </summary>
        public string PageTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(Item?.Year))
                {
                    return Item.Name + " (" + Item.Year + ")";
                }
                return Item?.Name;
            }
        }

        /// <summary>
        /// The arrow visibility depends on the image list, so it is re-raised whenever the index
        /// changes.
        /// </summary>
        public int CurrentImageIndex
        {
            get { return GetValue<int>(); }
            set
            {
                SetValue(value);
                RaisePropertyChanged(nameof(ShowNextImageButton));
                RaisePropertyChanged(nameof(ShowPreviousImageButton));
            }
        }
        public bool ShowPreviousImageButton
        {
            get
            {
                // Previous and next buttons are never shown on UWP. Elsewhere they appear only
                // when there are at least two images.
                if (Device.RuntimePlatform != "UWP")
                {
                    return Item?.MediaImages?.Count > 1;
                }
                return false;
            }
        }
        public bool ShowNextImageButton
        {
            get
            {
                if (Device.RuntimePlatform != "UWP")
                {
                    return Item?.MediaImages?.Count > 1;
                }
                return false;
            }
        }

        public bool IsLoading
        {
            get { return GetValue<bool>(); }
            set
            {
                SetValue(value);
                RaisePropertyChanged(nameof(ShowMenuIconDelete));
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }
        /// <summary>
        /// Add buttons only make sense for catalogue games, and only once their data has loaded.
        /// </summary>
        public bool ShowActionButtons => !IsLoading && FromCloud;
        /// <summary>
        /// A new, unsaved game has nothing to delete, so the icon stays hidden for it and during
        /// loading.
        /// </summary>
        public bool ShowMenuIconDelete => Item != null && !Item.IsNew && !IsLoading;
        public bool FromCloud
        {
            get { return GetValue<bool>(); }
            set
            {
                SetValue(value);
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }

        /// <summary>
        /// Item feeds several computed properties, so each of them is re-raised here to keep
        /// bindings in step.
        /// </summary>
        public BoardGameForDetail Item
        {
            get { return GetValue<BoardGameForDetail>(); }
            set
            {
                SetValue(value);
                RaisePropertyChanged(nameof(ShowNextImageButton));
                RaisePropertyChanged(nameof(ShowPreviousImageButton));
                RaisePropertyChanged(nameof(PageTitle));
                RaisePropertyChanged(nameof(ShowMenuIconDelete));
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }
        
        public System.Windows.Input.ICommand PreviousImageCommand => GetCommand(() => { ChangeImageIndex(-1); }, nameof(PreviousImageCommand));
        public System.Windows.Input.ICommand NextImageCommand => GetCommand(() => { ChangeImageIndex(1); }, nameof(NextImageCommand));

        public System.Windows.Input.ICommand AddCommand => GetCommand(async () => { await Add(false); }, nameof(AddCommand));
        public System.Windows.Input.ICommand AddThenEditCommand => GetCommand(async () => { await Add(true); }, nameof(AddThenEditCommand));
        public System.Windows.Input.ICommand EditCommand => GetCommand(async () => { await Edit(); }, nameof(EditCommand));
        public System.Windows.Input.ICommand DeleteCommand => GetCommand(async () => { await Delete(); }, nameof(DeleteCommand));
        public System.Windows.Input.ICommand ToggleFavoriteCommand => GetCommand(async () => { await ToggleFavorite(); }, nameof(ToggleFavoriteCommand));
        
        public System.Windows.Input.ICommand ParentGameClickedCommand => GetCommand(async () => { await ShowBoardGame(Item.ParentGameId, Item.ParentGameName); }, nameof(ParentGameClickedCommand));
        public System.Windows.Input.ICommand ShowPopupExpansionsCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Expansions, Item.ExpansionNames, false); }, nameof(ShowPopupExpansionsCommand));
        public System.Windows.Input.ICommand ShowPopupAlternativeNamesCommand => GetCommand(async () => { await ShowTextPopup(AppResources.AlternativeNames, Item.AlternativeNames, false); }, nameof(ShowPopupAlternativeNamesCommand));
        public System.Windows.Input.ICommand ShowPopupCategoriesCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Categories, Item.Categories, true); }, nameof(ShowPopupCategoriesCommand));
        public System.Windows.Input.ICommand ShowPopupTypesCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Types, Item.Types, true); }, nameof(ShowPopupTypesCommand));
        public System.Windows.Input.ICommand ShowPopupMechanicsCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Mechanics, Item.Mechanics, true); }, nameof(ShowPopupMechanicsCommand));
        public System.Windows.Input.ICommand ShowPopupAwardsCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Awards, Item.Awards, true); }, nameof(ShowPopupAwardsCommand));
        public System.Windows.Input.ICommand ShowPopupDesignersCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Designers, Item.Designers, false); }, nameof(ShowPopupDesignersCommand));
        public System.Windows.Input.ICommand ShowPopupPublishersCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Publishers, Item.Publishers, false); }, nameof(ShowPopupPublishersCommand));
        public System.Windows.Input.ICommand ShowPopupArtistsCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Artists, Item.Artists, false); }, nameof(ShowPopupArtistsCommand));
        public System.Windows.Input.ICommand ShowPopupDescriptionCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Description, Item.Description, true); }, nameof(ShowPopupDescriptionCommand));
        public System.Windows.Input.ICommand ShowPopupTagsCommand => GetCommand(async () => { await ShowTextPopup(AppResources.Tags, Item.Tags, false); }, nameof(ShowPopupTagsCommand));

        public System.Windows.Input.ICommand ShowCurrentImageCommand => GetCommand(async () => { await ShowCurrentImage(); }, nameof(ShowCurrentImageCommand));
        public System.Windows.Input.ICommand ShowCarouselCommand => GetCommand(async () => { await NavigateToAsync(Popup.Carousel, ("boardgame-id", Item.Id), ("media", Item.MediaImages), ("main-url", Item.ImageUrl), ("url", Item.MediaImages[CurrentImageIndex].Url)); }, nameof(ShowCarouselCommand));
        public System.Windows.Input.ICommand ActionRedditCommand => GetCommand(async () => { await NavigateToAsync(Popup.RedditPosts, ("name", Item.Name)); }, nameof(ActionRedditCommand));

        public System.Windows.Input.ICommand ActionBarcodeCommand => GetCommand(async () => { await ActionBarcode(); }, nameof(ActionBarcodeCommand));
        public System.Windows.Input.ICommand ActionShareCommand => GetCommand(async () => { await ActionShare(); }, nameof(ActionShareCommand));
        public System.Windows.Input.ICommand ActionImagesCommand => GetCommand(async () => { await ActionImages(); }, nameof(ActionImagesCommand));
        public System.Windows.Input.ICommand ActionAmazonCommand => GetCommand(async () => { await ActionAmazon(); }, nameof(ActionAmazonCommand));
        public System.Windows.Input.ICommand ActionEbayCommand => GetCommand(async () => { await ActionEbay(); }, nameof(ActionEbayCommand));
        public System.Windows.Input.ICommand ActionGoogleCommand => GetCommand(async () => { await ActionGoogle(); }, nameof(ActionGoogleCommand));
        public System.Windows.Input.ICommand ActionCommentsCommand => GetCommand(async () => { await ActionComments(); }, nameof(ActionCommentsCommand));
        public System.Windows.Input.ICommand ActionForumCommand => GetCommand(async () => { await ActionForum(); }, nameof(ActionForumCommand));
        public System.Windows.Input.ICommand ActionVideosCommand => GetCommand(async () => { await ActionVideos(); }, nameof(ActionVideosCommand));
        public System.Windows.Input.ICommand ActionAlsoLikedCommand => GetCommand(async () => { await ActionAlsoLiked(); }, nameof(ActionAlsoLikedCommand));
        public System.Windows.Input.ICommand ActionYouTubeCommand => GetCommand(async () => { await ActionYouTube(); }, nameof(ActionYouTubeCommand));
        public System.Windows.Input.ICommand ActionMusicCommand => GetCommand(async () => { await ActionMusic(); }, nameof(ActionMusicCommand));
        public System.Windows.Input.ICommand ActionWebCommand => GetCommand(async () => { await ActionWeb(); }, nameof(ActionWebCommand));
        public System.Windows.Input.ICommand ActionPricesCommand => GetCommand(async () => { await ActionPrices(); }, nameof(ActionPricesCommand));
        public System.Windows.Input.ICommand ActionLogPlayCommand => GetCommand(async () => { await ActionLogPlay(); }, nameof(ActionLogPlayCommand));
        public System.Windows.Input.ICommand ActionLoanCommand => GetCommand(async () => { await ActionLoan(); }, nameof(ActionLoanCommand));

        public bool IsAlsoLiked { get; private set; }

        public BoardGameDetailViewModel(INavigationService navigationService, DataRepository dataRepository, IEventAggregator eventAggregator, BoardGameGeekCloudService cloudService, IUserDialogs userDialogs)
            : base(navigationService, eventAggregator, userDialogs)
        {
            DataRepository = dataRepository;
            _cloudService = cloudService;
        }

        protected override void InitializeViewModel()
        {
            // Starting in the loading state keeps the action buttons and delete icon hidden until
            // a load finishes.
            IsLoading = true;
            SubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameUpdated);
            SubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            SubscribeEvent<MediaDeletedEvent, string>(OnMediaRemoved);
        }

        /// <summary>
        /// Mirrors InitializeViewModel. The handlers must be removed or a disposed screen would
        /// keep reloading on events.
        /// </summary>
        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<BoardGameSavedEvent, BoardGame>(OnBoardGameUpdated);
            UnsubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            UnsubscribeEvent<MediaDeletedEvent, string>(OnMediaRemoved);
        }

        /// <summary>
        /// The event carries only a media id, not a game id. So any media deletion reloads this
        /// game.
        /// </summary>
        async void OnMediaRemoved(string id)
        {
            await LoadFromDatabase(Item.Id);
        }
        async void OnMediaUpdated(Media media)
        {
            // Media saved for other games is ignored. Only this game's images need refreshing.
            if (media == null || media.BoardGameId != Item.Id) { return; }

            await LoadFromDatabase(media.BoardGameId);
        }

        async void OnBoardGameUpdated(BoardGame item)
        {
            if (item == null) { return; }
            // Saves of other games are ignored, so only this game's detail reloads.
            if (item.Id != Item.Id) { return; }
            await LoadFromDatabase(item.Id);
        }

        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);

            // The flag goes on the outgoing parameters. The previous detail screen reads it in
            // CheckForBackFromAlsoLike and reopens its recommendations list.
            if (IsAlsoLiked == true)
            {
                // Do this so that this screen also refreshes when it's used as 'also liked' from a previous boardgame
                parameters.Add("back-from-also-like", true);
            }
        }

        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Prevent showing of an item if it's being deleted. 
            // When popping multiple screens it takes a moment before the screen realises it has been popped.
            if (await CheckForBackFromAlsoLike(parameters)) { return; }
            if (await CheckForAlsoLike(parameters)) { return; }
            if (await CheckForItemDeleted(parameters)) { return; }
            // An Item that is already set means the page is being revisited, for example after a
            // popup closes. Event handlers keep it current, so no reload is needed.
            if (Item != null) { return; }


            var sw = Stopwatch.StartNew();

            // The placeholder built from name and year gives the title something to show while the
            // full load runs.
            IsAlsoLiked = GetParameterValue<bool>(parameters, "opened-as-also-like");
            var name = GetParameterValue<string>(parameters, "name");
            var year = GetParameterValue<string>(parameters, "year");
            if (!string.IsNullOrEmpty(name))
            {
                Item = new BoardGameForDetail()
                {
                    Name = name,
                    Year = year,
                };
            }
            var id = GetParameterValue<string>(parameters, "id");
            var cloudId = GetParameterValue<string>(parameters, "cloudid");
            var prepareId = GetParameterValue<string>(parameters, "prepareid");

            // A local id wins over a cloud id when both are passed. With neither, nothing loads
            // and only the toast appears.
            if (!string.IsNullOrEmpty(id))
            {
                await LoadFromDatabase(id);
                OnAfterDataLoad?.Invoke();
            }
            else if (!string.IsNullOrEmpty(cloudId))
            {
                await LoadFromCloud(cloudId);
                OnAfterDataLoad?.Invoke();
            }
            else
            {
                ShowToast("Invalid boardgame. Please reload.", ToastPosition.Bottom);
            }

            // Logs both the time since app start and this screen's own load time, to compare
            // startup cost with data cost.
            Log($" ¨¨¨¨¨¨¨¨¨ ScreenLoad: {Helper.Stopwatch.ElapsedMilliseconds} ms. Screen Data Load: {sw.ElapsedMilliseconds} ms.");
        }

        /// <summary>
        /// FromCloud is set false before loading, so the catalogue action buttons stay hidden for
        /// stored games. The finally block clears IsLoading even when the query throws.
        /// </summary>
        async Task LoadFromDatabase(string id)
        {
            FromCloud = false;
            IsLoading = true;
            try
            {
                // Clearing Item first makes the bindings see a change even if the repository hands
                // back an equal object. It also hides Item-dependent parts such as the delete icon
                // until the fresh copy arrives.
                Item = null;
                CurrentImageIndex = 0;
                Item = await DataRepository.GetBoardGameForDetail(id);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Failures are reported to App Center with the cloud id and shown as an error. IsLoading
        /// is still cleared, so the screen does not stay in the loading state.
        /// </summary>
        async Task LoadFromCloud(string cloudId)
        {
            FromCloud = true;
            IsLoading = true;
            try
            {
                var sw = Stopwatch.StartNew();
                var item = await _cloudService.GetDetailAsBoardGameForDetailAsync(DataRepository, cloudId);
                // The name passed in navigation takes precedence over the catalogue's name. This
                // keeps the title the user tapped instead of, say, a different primary name from
                // the catalogue. When no placeholder Item exists, the cloud name is used.
                item.Name = Item?.Name ?? item.Name;
                Item = item;
                Helper.LogDebug($"FETCH CLOUD: {sw.ElapsedMilliseconds}ms.");
            }
            catch (Exception ex)
            {
                var info = new Dictionary<string, string>();
                info.Add("cloudId", cloudId);
                Crashes.TrackError(ex, info);
                ShowError("Something went wrong.");
            }
            finally
            {
                IsLoading = false;
            }
        }

        #region Action Commands

        async Task ActionBarcode()
        {
            // Without a barcode there is nothing to show, so the action does nothing.
            if (Item?.Barcode == null) { return; }

            var eventName = "BoardgameDetail.ActionBarcode";
            var eventData = new Dictionary<string, string>();
            eventData.Add("barcode", Item.Barcode);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Popup.Barcode, ("barcode", Item.Barcode));
        }
        async Task ActionShare()
        {
            var eventName = "BoardgameDetail.ShowShare";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            // A known catalogue id links straight to the game page. Otherwise the shared link is a
            // catalogue search on the escaped name.
            string url = !string.IsNullOrEmpty(Item.CloudId) ? "https://boardgamegeek.com/boardgame/" + Item.CloudId : "https://boardgamegeek.com/geeksearch.php?action=search&objecttype=boardgame&q=" + Uri.EscapeUriString(Item.Name);
            await Share("Share Boardgame", Item.Name, "Checkout " + Item.Name, url);
        }
        async Task ActionImages()
        {
            var eventName = "BoardgameDetail.ShowImages";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            string url = $"https://www.google.com/search?q={Item?.Name?.AsUrlParameter()}&tbm=isch";
            await Helper.OpenBrowser(url);
        }
        async Task ActionForum()
        {
            var eventName = "BoardgameDetail.ShowForum";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            string url = _cloudService.GetForumUrl(Item.CloudId, Item.Name);
            if (!string.IsNullOrEmpty(url))
            {
                await Helper.OpenBrowser(url);
            }
        }
        async Task ActionAmazon()
        {
            var eventName = "BoardgameDetail.ShowAmazon";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await Helper.OpenBrowser($"https://www.amazon.com/gp/search?ie=UTF8&tag=YOUR_ASSOCIATE_TAG&linkCode=ur2&linkId=YOUR_LINK_ID&camp=1789&creative=9325&index=toys-and-games&keywords={Item?.Name?.AsUrlParameter()}");
        }
        async Task ActionEbay()
        {
            var eventName = "BoardgameDetail.ShowEbay";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            // The eBay site is asked for only once. The chosen language code is stored in
            // AppSettings and reused on later taps.
            string languageCode = AppSettings.EbayLanguageCode;
            if (string.IsNullOrEmpty(languageCode))
            {
                var chosenItem = await UserDialogs.ActionSheetAsync(null, AppResources.Cancel, null, null, Ebay.GetLanguages());
                // Cancelling leaves the setting untouched, so the sheet appears again next time.
                if (chosenItem == AppResources.Cancel) { return; }
                languageCode = Ebay.GetEbayItemByLanguageText(chosenItem)?.LanguageCode;
                AppSettings.EbayLanguageCode = languageCode;
            }

            await Helper.OpenBrowser(Ebay.BuildUrl(Item.Name, languageCode));
        }
        async Task ActionGoogle()
        {
            var eventName = "BoardgameDetail.ShowGoogle";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await Helper.OpenBrowser("https://www.google.com/search?q=" + Item?.Name?.AsUrlParameter());
        }
        async Task ActionComments()
        {
            var eventName = "BoardgameDetail.ShowComments";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Popup.Comments, ("cloudid", Item.CloudId));
        }
        async Task ActionVideos()
        {
            var eventName = "BoardgameDetail.ShowVideos";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Popup.Videos, ("cloudid", Item.CloudId));
        }
        async Task ActionAlsoLiked()
        {
            if (Item == null) { return; }

            var eventName = "BoardgameDetail.ShowRecommended";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item.CloudId);
            eventData.Add("name", Item.Name);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Popup.Recommended, ("cloudid", Item.CloudId));
        }
        async Task ActionYouTube()
        {
            var eventName = "BoardgameDetail.ShowYouTube";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await Helper.OpenBrowser($"https://www.youtube.com/results?search_query={Item?.Name?.AsUrlParameter()}");
        }
        async Task ActionMusic()
        {
            var eventName = "BoardgameDetail.ShowMusic";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            // The playlist address uses the catalogue id when there is one and a slug of the name
            // otherwise. With neither, nothing opens.
            if (!string.IsNullOrEmpty(Item.CloudId))
            {
                await Helper.OpenBrowser($"https://melodice.org/playlist/{Item.CloudId}?utm_source=my-board-game-collection").ConfigureAwait(false);
            }
            else if (!string.IsNullOrEmpty(Item.Name))
            {
                await Helper.OpenBrowser($"https://melodice.org/playlist/{Item.Name.GenerateSlug()}?utm_source=my-board-game-collection").ConfigureAwait(false);
            }
        }
        async Task ActionWeb()
        {
            var eventName = "BoardgameDetail.ShowWeb";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await Helper.OpenBrowser($"https://www.boardgamegeek.com/boardgame/{Item.CloudId}").ConfigureAwait(false);
        }
        async Task ActionPrices()
        {
            var eventName = "BoardgameDetail.ShowPrices";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await Helper.OpenBrowser($"https://www.boardgameprices.com/compare-prices-for?q=" + Item.Name.AsUrlParameter());
        }
        async Task ActionLogPlay()
        {
            var eventName = "BoardgameDetail.LogPlay";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Pages.PlaySessionEdit, ("boardgame-id", Item.Id), ("boardgame-name", Item.Name));
        }
        async Task ActionLoan()
        {
            var eventName = "BoardgameDetail.Loan";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            await NavigateToAsync(Popup.Loan, ("boardgame-id", Item.Id), ("boardgame-name", Item.Name));
        }

        #endregion

        public async Task Delete()
        {
            // Only stored games can be deleted. A new or missing Item is ignored before the
            // confirmation is shown.
            if (Item == null || Item.IsNew) { return; }
            await ConfirmDelete(Item?.Name);
        }

        void ChangeImageIndex(int indexChange)
        {
            int newIndex = CurrentImageIndex + indexChange;
            // Wraps around in both directions. With 3 images, Previous from index 0 gives 2 and
            // Next from index 2 gives 0.
            if (newIndex < 0) { newIndex = Item.MediaImages.Count - 1; }
            if (newIndex >= Item.MediaImages.Count) { newIndex = 0; }
            CurrentImageIndex = newIndex;
        }

        async Task ShowBoardGame(string id, string name, int publishedYear = 0)
        {
            if (string.IsNullOrEmpty(id)) { return; }

            // A year of 0 or less is sent as an empty string, so the target page shows the name
            // without "(0)".
            await NavigateToAsync(Pages.BoardGame, ("id", id), ("name", name), ("year", publishedYear > 0 ? publishedYear.ToString() : ""));
        }

        async Task ShowCurrentImage()
        {
            // The index is not range-checked here. It relies on CurrentImageIndex staying within
            // MediaImages, which ChangeImageIndex keeps.
            var image = Item.MediaImages[CurrentImageIndex];
            await NavigateToAsync(Popup.Image,
                ("description", image.Name),
                ("url", image.Url),
                ("url-thumb", image.UrlThumb),
                ("boardgame-id", Item.Id)
                );
        }

        /// <summary>
        /// Coming back from a game opened as 'also liked' reopens this game's recommendations
        /// popup. It returns true so OnNavigatedTo stops and keeps the current Item. A new page
        /// (no Item yet) can get the flag from its opener's forward navigation and must load.
        /// </summary>
        async Task<bool> CheckForBackFromAlsoLike(INavigationParameters parameters)
        {
            if (Item != null && HasParameterValue<bool>(parameters, "back-from-also-like", out _))
            {
                await ActionAlsoLiked();
                return true;
            }
            return false;
        }
        /// <summary>
        /// The recommendations popup returns here with this flag. Instead of replacing this
        /// screen's game, a new detail page is pushed for the chosen game and marked as
        /// opened-as-also-like.
        /// </summary>
        async Task<bool> CheckForAlsoLike(INavigationParameters parameters)
        {
            if (HasParameterValue<bool>(parameters, "open-detail-for-also-like", out _))
            {
                await NavigateToAsync(Pages.BoardGame,
                    ("opened-as-also-like", true),
                    ("cloudid", GetParameterValue<string>(parameters, "cloudid", "")),
                    ("name", GetParameterValue<string>(parameters, "name", "")),
                    ("year", GetParameterValue<string>(parameters, "year", ""))
                );
                return true;
            }

            return false;
        }
        /// <summary>
        /// Passes the delete action and the step back to the shared base check. Item.Id is read
        /// only when the delete action runs.
        /// </summary>
        async Task<bool> CheckForItemDeleted(INavigationParameters parameters)
        {
            return await CheckForItemDeleted(parameters, async () => await DataRepository.DeleteByIdAsync<BoardGame, BoardGameDeletedEvent>(Item.Id), async () => await NavigationService.NavigateAsync("../"));
        }

        async Task ToggleFavorite()
        {
            var eventName = "BoardgameDetail.ToggleFavorite";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            // Item is flipped first so the UI updates at once. The stored entity is then loaded,
            // updated and saved with suppressEvent true, so OnBoardGameUpdated does not reload the
            // whole screen for this change.
            Item.IsFavorite = !Item.IsFavorite;
            // Assumes Item.Id exists in the database. A catalogue-only game has no stored row to
            // update.
            var boardgame = await DataRepository.GetByIdAsync<BoardGame>(Item.Id, trackChanges: false);
            boardgame.IsFavorite = Item.IsFavorite;
            await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame, suppressEvent: true);
        }

        async Task Add(bool editAfterAdd)
        {
            // While loading, or when the catalogue fetch failed, Item is still the name/year
            // placeholder (no cloud id) or stale. Converting it would save an incomplete game.
            if (IsLoading || Item?.CloudId == null)
            {
                ShowError("Data isn't showing. Please try again.");
                return;
            }

            var collection = await this.UserSelectCollection(DataRepository);
            if (collection == null) { return; }

            // The catalogue data is converted into a new BoardGame before the chosen collection is
            // assigned.
            var boardgame = await Item.ConvertCloudObjectsToBoardGame(DataRepository);
            boardgame.CollectionId = collection.Id;
            // suppressEvent is true, so this screen does not reload itself. It then either closes or
            // moves on to the edit page.
            var result = await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame, suppressEvent: true);
            if (result.IsSucces)
            {
                ShowToast( string.Format(AppResources.ItemAddedToCollection, Item.Name) );
                // The "../" prefix replaces this detail page with the edit page. Going back from
                // edit then skips the catalogue view.
                if (editAfterAdd)
                {
                    // do edit
                    await NavigateToAsync("../" + Pages.BoardGameEdit, ("id", boardgame.Id), ("name", boardgame.Name), ("year", boardgame.PublishedYear.ToString()));
                }
                else
                {
                    // close
                    await Close();
                }
            }
            else
            {
                await ShowInfoPopupAsync("Unexpected Error", string.Format(AppResources.ItemFailedToAddToCollection, Item.Name, result.ErrorMessage));
            }
        }
        async Task Edit()
        {
            if (Item == null) { return; }

            var eventName = "BoardgameDetail.EditBoardGameData";
            var eventData = new Dictionary<string, string>();
            eventData.Add("cloud-id", Item?.CloudId);
            eventData.Add("name", Item?.Name);
            TrackEvent(eventName, eventData);

            var paramaters = new NavigationParameters
            {
                { "id", Item.Id },
                { "name", Item.Name },
                { "year", Item.Year?.Trim() }
            };
            await NavigateToAsync(Pages.BoardGameEdit, paramaters);
        }
    }
}
