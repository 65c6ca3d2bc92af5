/*
 * A content view that adds nothing to its base class.
 */
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	public class AdView : ContentView
	{
		public AdView()
		{
		}
	}
}
