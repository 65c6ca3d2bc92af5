/*
 * Sets up a ZXing scan view on a popup to read one-dimensional barcodes, with all options set in
 * the constructor.
 */
using System.Collections.Generic;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BarcodeScanPopupPage : Base.BasePopupPage
	{
		public BarcodeScanPopupPage()
		{
			// This must run first, because it creates scanView from the XAML.
			InitializeComponent();

			scanView.Options.TryInverted = true;

            // On UWP, TryHarder stays at its default.
            if (Device.RuntimePlatform != "UWP")
            {
                scanView.Options.TryHarder = true;
            }

			scanView.Options.DelayBetweenAnalyzingFrames = 1;
			scanView.Options.DelayBetweenContinuousScans = 1;

            scanView.Options.UseNativeScanning = true;

			scanView.Options.PureBarcode = true;
			// Limits decoding to the one-dimensional formats.
			scanView.Options.PossibleFormats = new List<BarcodeFormat>
            {
				BarcodeFormat.All_1D,
            };

			// Passes each autofocus request raised by the view back to it.
			scanView.AutoFocusRequested += (sender, e) => scanView.AutoFocus();
		}
	}
}
