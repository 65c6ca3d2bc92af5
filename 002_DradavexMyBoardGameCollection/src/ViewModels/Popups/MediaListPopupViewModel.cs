/*
 * Shows the media items of one board game and one media type as a list and opens the edit popup
 * for a tapped entry. MediaSavedEvent and MediaDeletedEvent handlers keep the list in step with
 * those edits. OnNavigatedTo loads only once: when Items already exists, such as on return from
 * the edit popup, it returns at once, so later changes reach the list solely through the handlers
 * subscribed in InitializeViewModel. Convert maps a stored Media to the MediaForList row shape,
 * both for the initial query and when a saved item is added.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Events;
using Dradavex.MyBoardGameCollection.Models.Enumerations;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.MediaList;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
    public class MediaListPopupViewModel : ViewModelBase
    {
        #region data

        public MediaTypes MediaType { get; set; }
        public string BoardGameId { get; set; }

        #endregion

        #region services

        public DataRepository DataRepository { get; }

        #endregion

        #region properties

        public String PopupTitle
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        public ObservableCollection<MediaForList> Items
        {
            get => GetValue<ObservableCollection<MediaForList>>();
            set => SetValue(value);
        }

        public MediaForList SelectedItem
        {
            get => GetValue<MediaForList>();
            set => SetValue(value);
        }

        #endregion

        #region commands

        public ICommand ItemSelectedCommand => GetCommand<object>(async (o) =>
        {
            // Uses the bound SelectedItem rather than the command parameter o.
            await SelectedItemChanged(SelectedItem);
        });

        public ICommand ClosePopupCommand => GetCommand(async () =>
        {
            await NavigationService.GoBackAsync();
        });

        #endregion

        #region ctor

        public MediaListPopupViewModel(INavigationService navigationService,
            DataRepository dataRepository,
            IEventAggregator eventAggregator) : base(navigationService, eventAggregator)
        {
            DataRepository = dataRepository;
        }

        #endregion

        #region commands actions

        private async Task SelectedItemChanged(MediaForList item)
        {
            // Ignores the change caused when SelectedItem is reset to null below.
            if (SelectedItem == null)
                return;

            // The id is captured before SelectedItem is cleared, so the same row can be tapped
            // again later.
            var id = item.Id;
            SelectedItem = null;

            // Sends the media id so the edit popup loads the existing record; board game id and
            // type go along as well.
            var nav = new NavigationParameters()
            {
                {PopupParams.MediaEdit.MediaId, id},
                {PopupParams.MediaEdit.BoardGameId, BoardGameId},
                {PopupParams.MediaEdit.Type, MediaType}
            };

            await NavigateToAsync(Popup.MediaEdit, nav);
        }

        #endregion

        #region framework override

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (Items != null)
                return;

            // The title defaults to "MEDIA ITEMS" and is shown upper-cased.
            PopupTitle = this.GetParameterValue<string>(parameters, PopupParams.MediaList.Title, "MEDIA ITEMS").ToUpperInvariant();
            BoardGameId = this.GetParameterValue<string>(parameters, PopupParams.MediaList.BoardGameId);
            MediaType = this.GetParameterValue(parameters, PopupParams.MediaList.Type, MediaTypes.Image);

            // Only media matching both the board game id and the media type are loaded, each
            // projected through Convert.
            var items = await DataRepository.GetAsync<Media, MediaForList>(source => Convert(source), x => x.BoardGameId == BoardGameId && x.Type == MediaType);

            Items = new ObservableCollection<MediaForList>(items);
        }

        protected override void InitializeViewModel()
        {
            // Paired with the unsubscriptions in DisposeViewModel, which use the same handler
            // methods.
            SubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            SubscribeEvent<MediaDeletedEvent, string>(OnMediaDeleted);
        }

        protected override void DisposeViewModel()
        {
            UnsubscribeEvent<MediaSavedEvent, Media>(OnMediaUpdated);
            UnsubscribeEvent<MediaDeletedEvent, string>(OnMediaDeleted);
        }

        #endregion

        #region events

        private void OnMediaUpdated(Media media)
        {
            // Only the board game id is compared here, not MediaType.
            if (media.BoardGameId != BoardGameId)
                return;

            var item = Items?.FirstOrDefault(x => x.Id == media.Id);

            if (item == null)
            {
                // An id not yet in the list is appended at the end as a new row.
                Items.Add(Convert(media));
                return;
            }

            // Existing rows are updated in place; IsImage is not recomputed.
            item.Name = media.Name;
            item.Url = media.Url;
        }

        private void OnMediaDeleted(string mediaId)
        {
            // Walks backwards so RemoveAt does not shift rows still to be checked; every row with
            // a matching id is removed.
            for (int i = Items.Count -1; i >= 0; i--)
            {
                if (Items[i].Id == mediaId)
                    Items.RemoveAt(i);
            }
        }


        #endregion

        #region utility

        /// <summary>
        /// IsImage is true only for MediaTypes.Image.
        /// </summary>
        private static MediaForList Convert(Media source)
        {
            return new MediaForList
            {
                Id = source.Id,
                Name = source.Name,
                Url = source.Url,
                IsImage = source.Type == MediaTypes.Image
            };
        }

        #endregion
    }
}
