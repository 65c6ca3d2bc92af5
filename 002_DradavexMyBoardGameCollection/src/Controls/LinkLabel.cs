/*
 * A small grid that shows text over a one-unit gray line and opens Url in a browser when tapped.
 */
using Prism.Commands;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class LinkLabel : GridEx
	{
		private readonly Label _label;
		public string Text
		{
			get => _label.Text;
			set => _label.Text = value;
		}
		public string Url { get; set; }

		public LinkLabel()
		{
			RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// The BoxView sits at the bottom of the single row and acts as an underline for the
			// label.
			Children.Add(new BoxView { HeightRequest = 1, BackgroundColor = Color.Gray, VerticalOptions = LayoutOptions.End });

			Children.Add(_label = new Label
			{
				FontSize = 12,
				Margin = new Thickness(0, 0, 0, 2)
			});
			// The tap command set here opens whatever Url holds at the time of the tap.
			TappedCommand = new DelegateCommand(async () =>
			{
				await Helper.OpenBrowser(Url);
			});
		}
	}
}
