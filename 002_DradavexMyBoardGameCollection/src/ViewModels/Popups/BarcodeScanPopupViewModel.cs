/*
 * Drives a barcode-scanning popup. Navigating to it turns analysing and scanning on.
 * BarcodeScannedCommand turns both off, keeps the text of Result and closes the popup. On leaving,
 * that text is added to the parameters under "barcode", the key BarcodePopupViewModel reads.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Events;
using Prism.Navigation;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using ZXing;

namespace Dradavex.MyBoardGameCollection.ViewModels.Popups
{
	public class BarcodeScanPopupViewModel : ViewModelBase
	{
		/// <summary>
		/// This is private and is not stored through SetValue, so it raises no change notice. It
		/// only carries the scanned text until OnNavigatedFrom.
		/// </summary>
		string Barcode { get; set; }
		public bool IsAnalyzing { get => GetValue<bool>(); set => SetValue(value); }
		public bool IsScanning { get => GetValue<bool>(); set => SetValue(value); }
		public Result Result { get => GetValue<Result>(); set => SetValue(value); }

		public ICommand BarcodeScannedCommand => GetCommand(async () =>
		{
			IsAnalyzing = false;
			IsScanning = false;
			// If Result is null, Barcode becomes null and null is passed on.
			Barcode = Result?.Text;
			await Close();
		});

		public BarcodeScanPopupViewModel(INavigationService navigationService, IEventAggregator eventAggregator)
			: base(navigationService, eventAggregator)
		{
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);

			IsAnalyzing = true;
			IsScanning = true;
		}

		public override void OnNavigatedFrom(INavigationParameters parameters)
		{
			base.OnNavigatedFrom(parameters);

			parameters.Add("barcode", Barcode);
		}
	}
}
