/*
 * Code-behind for a popup page whose layout comes from build-time-compiled XAML, adding no logic
 * of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views.Popups {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CarouselPopupPage : Dradavex.MyBoardGameCollection.Views.Base.BasePopupPage {
		/// <summary>
		/// InitializeComponent creates the controls declared in the XAML, so any code using them
		/// must run after it.
		/// </summary>
		public CarouselPopupPage() {            InitializeComponent();
        }
	}
}
