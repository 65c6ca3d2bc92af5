/*
 * A Label that registers a tap recognizer with an empty command and carries a MessageOnTap string.
 */
using Prism.Commands;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class InfoLabel : Label
	{
		public string MessageOnTap { get; set; }

		public InfoLabel()
		{
			GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new DelegateCommand(() => { })
			});
		}
	}
}
