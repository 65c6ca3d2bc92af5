/*
 * Code-behind for a popup page whose layout comes from XAML compiled at build time and loaded when
 * the page is constructed.
 */
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImagePopupPage : BasePopupPage
	{
		public ImagePopupPage()
		{
			InitializeComponent();
		}
	}
}
