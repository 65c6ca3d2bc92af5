/*
 * Holds a barcode for a popup. When the popup is navigated to, it lets the base class handle the
 * parameters first, then copies the "barcode" parameter into Barcode.
 */
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.ViewModels.Base;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class BarcodePopupViewModel : ViewModelBase
	{
		public string Barcode { get => GetValue<string>(); set => SetValue(value); }

		public BarcodePopupViewModel(INavigationService navigationService)
			: base(navigationService)
		{
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			Barcode = GetParameterValue<string>(parameters, "barcode");
		}
	}
}
