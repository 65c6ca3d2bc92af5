/*
 * Lists videos for one board game in a popup. The videos are fetched from the cloud service by the
 * cloudid passed on navigation, and a chosen video opens on YouTube.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.CloudService;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Mappers;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class VideosPopupViewModel : Base.ListViewModel<VideoForList>
	{
		private readonly ICloudService _cloudService;


		public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());


		private string _cloudId;


		public VideosPopupViewModel(INavigationService navigationService, ICloudService cloudService) : base (navigationService)
		{
			_cloudService = cloudService;
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			_cloudId = GetParameterValue<string>(parameters, "cloudid", null);
			// A missing or empty cloudid throws, since GetItems would have nothing to query.
			if (string.IsNullOrEmpty(_cloudId))
				throw new InvalidDataException($"Can't load videos. Cloudid == null");

			IsRefreshing = true;
			// IsRefreshing is set before the unawaited refresh starts, so the list shows as
			// loading at once.
			Refresh(false).ConfigureAwait(false);
		}

		protected override async Task OnItemSelected(VideoForList item)
		{
			// Falls back to SelectedItem when called without an item. The selection is reset after
			// the browser opens.
			if (item == null)
				item = SelectedItem;
			if (item == null)
				return;

			await Helper.OpenBrowser("https://www.youtube.com/watch?v=" + item.VideoId);

			SelectedItem = null;
		}

		protected async override Task<IEnumerable<VideoForList>> GetItems()
		{
			var result = await _cloudService.GetVideosAsync(_cloudId);

			// A failed request gives an empty list rather than an error.
			if (result.IsSuccess)
				return result.Items.MapToEnumerable<BoardGameVideoToListConverter, CloudService.Objects.VideoResultItem, VideoForList>();
			else
				return new List<VideoForList>();
		}
	}
}
