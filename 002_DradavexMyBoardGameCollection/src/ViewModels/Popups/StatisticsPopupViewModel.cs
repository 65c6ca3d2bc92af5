/*
 * Shows play-session statistics in a popup. On navigation it loads them from DataRepository, and
 * MainText builds an HTML sentence from them.
 */
using System.Windows.Input;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Data.Objects;
using Dradavex.MyBoardGameCollection.Resources;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class StatisticsPopupViewModel : Base.ViewModelBase
	{
		public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());

		private DataRepository DataRepository { get; }

		/// <summary>
		/// MainText reads Data, so replacing Data raises MainText's change too.
		/// </summary>
		public StatisticsData Data { get => GetValue<StatisticsData>(); set { SetValue(value); RaisePropertyChanged(nameof(MainText)); } }

		public string MainText
		{
			get
			{
				if (Data == null)
					return null;

				// The resource format gets four placeholders in this order: unique games, games
				// played, hours, minutes. Each value is wrapped in a white bold tag.
				return string.Format(AppResources.StatisticsMainText, WrapInColor(Data.UniqueGamesPlayed),
																	  WrapInColor(Data.GamesPlayed),
																	  WrapInColor(Data.TimePlayedHours),
																	  WrapInColor(Data.TimePlayedMinutes));
			}
		}

		public StatisticsPopupViewModel(INavigationService navigationService, DataRepository dataRepository) : base(navigationService)
		{
			DataRepository = dataRepository;
		}

		/// <summary>
		/// This is async void: the base call runs first, and Data is set once the load completes.
		/// </summary>
		public override async void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			Data = await DataRepository.GetPlaySessionStatisticsAsync();
		}

		private string WrapInColor(int i) => WrapInColor(i.ToString());

		private string WrapInColor(string s) => "<strong style=\"color:white\">" + s + "</strong>";
	}
}
