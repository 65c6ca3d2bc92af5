/*
 * Shows the image media of a board game as a carousel that can be paged left and right and zoomed
 * in a separate popup. When a board game id was passed, the current image can also be made the
 * game's main image. OnNavigatedTo builds the Media list and the starting CurrentIndex once from
 * the navigation parameters, and the scroll, zoom and mark commands all read Media[CurrentIndex].
 * Marking saves the chosen URLs on the stored board game, publishes MainImageUpdatedEvent with the
 * chosen item, then closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Prism.Events;
using Prism.Navigation;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Dradavex.MyBoardGameCollection.Resources;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.CloudService.Objects;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.Models;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Objects;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class CarouselPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only in OnNavigatedTo; while it is null or empty the mark button is hidden and
        /// MarkAsMainImage returns without doing anything.
        /// </summary>
        private string _boardgameId = null;

        public int CurrentIndex { get => GetValue<int>(); set => SetValue(value); }

        public bool ShowMarkMainButton => !string.IsNullOrEmpty(_boardgameId);

        public List<MediaForDetail> Media { get => GetValue<List<MediaForDetail>>(); set => SetValue(value); }
        
        public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());

        public ICommand MarkAsMainImageCommand => GetCommand(async () => await MarkAsMainImage());
        public ICommand ScrollLeftCommand => GetCommand(() => ChangeIndex(-1));
        public ICommand ZoomImageCommand => GetCommand(() => ZoomImage());
        public ICommand ScrollRightCommand => GetCommand(() => ChangeIndex(1));
        public bool ShowZoomButton => Device.RuntimePlatform != Device.UWP;



        private DataRepository DataRepository { get; }

        private async Task MarkAsMainImage()
        {
            if (string.IsNullOrWhiteSpace(_boardgameId))
                return;

            Trace.WriteLine("MarkAsMain");
            var mainImage = Media[CurrentIndex];

            var boardgame = await DataRepository.GetByIdAsync<BoardGame>(_boardgameId);
            boardgame.ImageUrlThumb = mainImage.UrlThumb;
            boardgame.ImageUrl = mainImage.Url;
            // The upsert is given BoardGameSavedEvent as its event type; MainImageUpdatedEvent is
            // published only after the save has completed.
            await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame);

            PublishEvent<MainImageUpdatedEvent, MediaForDetail>(mainImage);

            ClosePopupCommand?.Execute(null);
        }

       

        public CarouselPopupViewModel(
            INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator
        ) : base(navigationService, eventAggregator)
        {
            DataRepository = dataRepository;
        }

        private void ZoomImage()
        {
            var uri = Popup.Image;
            var parameters = new NavigationParameters();
            parameters.Add("url", Media[CurrentIndex].Url);

            // Not awaited, so ZoomImage returns while the navigation is still running.
            NavigateToAsync(uri, parameters).ConfigureAwait(false);
        }

        private void ChangeIndex(int indexChange)
        {
            // Wraps around at both ends: with 4 items, +1 from index 3 gives 4 >= 4 so 0, and -1
            // from index 0 gives -1 so 3.
            if (CurrentIndex + indexChange >= Media.Count)
                CurrentIndex = 0;
            else if (CurrentIndex + indexChange < 0)
                CurrentIndex = Media.Count - 1;
            else
                CurrentIndex += indexChange;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Media is null only on the first arrival; later arrivals, such as coming back from
            // the zoom popup, keep the list and the current position.
            if (Media != null)
                return;

            _boardgameId = GetParameterValue<string>(parameters, "boardgame-id");
            var allMedia = GetParameterValue<IEnumerable<MediaForDetail>>(parameters, "media", new List<MediaForDetail>());
            var currentMainUrl = GetParameterValue<string>(parameters, "main-url");

            // Only image items are kept, so indexes here can differ from positions in the media
            // list that was passed.
            var media = allMedia.Where(x => x.Type == MediaTypes.Image).ToList();

            if (!string.IsNullOrWhiteSpace(_boardgameId))
            {
                foreach (var item in media)
                {
                    // The item that is already the main image gets no mark button; without a board
                    // game id the flag keeps whatever value it arrived with.
                    item.ShowMainButton = item.Url != currentMainUrl;
                }
            }
            Media = media;

            var currentUrl = GetParameterValue<string>(parameters, "url");
            // Matches on either the full or the thumbnail URL; IndexOf gives -1 when nothing
            // matches, which falls back to the first image.
            var currentIndex = Media.IndexOf(x => x.Url == currentUrl || x.UrlThumb == currentUrl);
            if (currentIndex < 0 || Media.Count <= currentIndex)
                currentIndex = 0;
            CurrentIndex = currentIndex;

            // ShowMarkMainButton is computed from _boardgameId and has no setter, so the binding
            // has to be told it may have changed.
            RaisePropertyChanged(nameof(ShowMarkMainButton));
        }
    }
}
