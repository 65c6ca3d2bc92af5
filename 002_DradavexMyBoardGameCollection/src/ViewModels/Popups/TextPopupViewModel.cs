/*
 * Shows a titled block of text in a popup, built from navigation parameters, with an optional
 * command that sends the text to a web translator.
 */
using System.Linq;
using System.Windows.Input;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.Resources;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class TextPopupViewModel : Base.ViewModelBase
	{
		public string Title { get => GetValue<string>(); set => SetValue(value); }
		public string Text { get => GetValue<string>(); set => SetValue(value); }
		public bool ShowTranslate { get => GetValue<bool>(); set => SetValue(value); }
		
		public ICommand ClosePopupCommand => GetCommand(async () => await NavigationService.GoBackAsync());

		public ICommand TranslateCommand => GetCommand(async () => {
			// Only the text length is recorded, using "0" when Text is null.
			TrackEvent("TextPopup.OpenGoogleTranslate", new System.Collections.Generic.Dictionary<string, string>() { { "text-length", Text?.Length.ToString() ?? "0" } });
			await Helper.OpenWebTranslate(Text);
		});


		public TextPopupViewModel(INavigationService navigationService) : base(navigationService)
		{ }

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			// The title is upper-cased with the invariant culture and stays null when no title is
			// passed.
			Title = GetParameterValue<string>(parameters, "title", null)?.ToUpperInvariant();

			ShowTranslate = GetParameterValue(parameters, "show-translate", true);

			// A texts array is sorted ordinally and joined one item per line. When the array is
			// absent or yields an empty string, the single text parameter is used instead.
			var texts = GetParameterValue<string[]>(parameters, "texts", new string[0]).ToList();
			texts.Sort(string.CompareOrdinal);
			string res = string.Join("\n", texts);
			if (string.IsNullOrEmpty(res))
				res = GetParameterValue<string>(parameters, "text", null);

			Text = res;
		}
	}
}
