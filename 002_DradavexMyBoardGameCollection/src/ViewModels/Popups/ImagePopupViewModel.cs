/*
 * Shows one image with its description and, when a board game id is passed, lets the user make it
 * the game's main image. All state comes from the OnNavigatedTo parameters. MarkAsMainImage loads
 * the stored board game, writes both URLs onto it, saves it with BoardGameSavedEvent and goes
 * back. Unlike the carousel, no MainImageUpdatedEvent is published here.
 */
using System.Windows.Input;
using Xamarin.Forms;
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
    public class ImagePopupViewModel : ViewModelBase
    {
        private string BoardGameId { get; set; }
        /// <summary>
        /// Not bound to the view; kept only so it can be saved as the thumbnail when the image is
        /// marked as main.
        /// </summary>
        private string ImageUrlThumb { get; set; }

        public string Description { get => GetValue<string>(); set => SetValue(value); }

        public string ImageUrl { get => GetValue<string>(); set => SetValue(value); }


        public bool ShowMarkMainButton => !string.IsNullOrEmpty(BoardGameId);

        public ICommand MarkAsMainImageCommand => GetCommand(async () => await MarkAsMainImage());
        public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());


        private DataRepository DataRepository { get; }


        public ImagePopupViewModel(
            INavigationService navigationService,
            IEventAggregator eventAggregator,
            DataRepository dataRepository
        ) : base(navigationService, eventAggregator)
        {
            DataRepository = dataRepository;
        }


        private async Task MarkAsMainImage()
        {
            // Does nothing when no board game id was passed.
            if (string.IsNullOrWhiteSpace(BoardGameId))
                return;

            var boardgame = await DataRepository.GetByIdAsync<BoardGame>(BoardGameId);
            boardgame.ImageUrl = ImageUrl;
            boardgame.ImageUrlThumb = ImageUrlThumb;
            await DataRepository.UpsertAsync<BoardGame, BoardGameSavedEvent>(boardgame);

            await NavigationService.GoBackAsync();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            BoardGameId = GetParameterValue<string>(parameters, "boardgame-id");
            Description = GetParameterValue<string>(parameters, "description");
            ImageUrl = GetParameterValue<string>(parameters, "url");
            ImageUrlThumb = GetParameterValue<string>(parameters, "url-thumb");
            // ShowMarkMainButton is derived from BoardGameId and raises no change notification of
            // its own.
            RaisePropertyChanged(nameof(ShowMarkMainButton));
        }
    }
}
