// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerView (not served): no camera; the host shows it a code through SimulateScan.
using System;
using System.Windows.Input;
using Xamarin.Forms;
using ZXing.Common;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        public static readonly BindableProperty IsScanningProperty = BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false,
            propertyChanged: (b, o, n) => Active = (bool)n ? (ZXingScannerView)b : Active == b ? null : Active);
        public static readonly BindableProperty IsAnalyzingProperty = BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);
        public static readonly BindableProperty IsTorchOnProperty = BindableProperty.Create(nameof(IsTorchOn), typeof(bool), typeof(ZXingScannerView), false);
        public static readonly BindableProperty ResultProperty = BindableProperty.Create(nameof(Result), typeof(Result), typeof(ZXingScannerView), null, BindingMode.TwoWay);
        public static readonly BindableProperty ScanResultCommandProperty = BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView), null);

        /// <summary>The scanner view that is scanning now (the camera the host's scan command points at), or null.</summary>
        public static ZXingScannerView Active { get; private set; }

        public event ScanResultDelegate OnScanResult;
        public event Action<int, int> AutoFocusRequested;

        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();
        public bool IsScanning { get => (bool)GetValue(IsScanningProperty); set => SetValue(IsScanningProperty, value); }
        public bool IsAnalyzing { get => (bool)GetValue(IsAnalyzingProperty); set => SetValue(IsAnalyzingProperty, value); }
        public bool IsTorchOn { get => (bool)GetValue(IsTorchOnProperty); set => SetValue(IsTorchOnProperty, value); }
        public Result Result { get => (Result)GetValue(ResultProperty); set => SetValue(ResultProperty, value); }
        public ICommand ScanResultCommand { get => (ICommand)GetValue(ScanResultCommandProperty); set => SetValue(ScanResultCommandProperty, value); }

        public ZXingScannerView()
        {
            // A tap asks for focus at the touched point, as on a device.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => AutoFocusRequested?.Invoke(0, 0)) });
        }

        // There is no camera lens to focus.
        public void AutoFocus()
        {
        }

        /// <summary>
        /// Puts a code printed in the given format in front of the active scanner: it is drawn with ZXing's writer
        /// and read back with the scanner's Options. Returns false when nothing is scanning or the code is not read.
        /// Call it on the UI thread.
        /// </summary>
        public static bool SimulateScan(string text, BarcodeFormat format)
        {
            var view = Active;
            if (view == null || !view.IsScanning || !view.IsAnalyzing)
                return false;
            Result result;
            try
            {
                var matrix = new BarcodeWriterGeneric { Format = format, Options = new EncodingOptions { Width = 400, Height = 100, Margin = 10 } }.Encode(text);
                var pixels = new byte[matrix.Width * matrix.Height];
                for (var y = 0; y < matrix.Height; y++)
                    for (var x = 0; x < matrix.Width; x++)
                        pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
                var source = new RGBLuminanceSource(pixels, matrix.Width, matrix.Height, RGBLuminanceSource.BitmapFormat.Gray8);
                result = new BarcodeReaderGeneric { Options = view.Options.ToDecodingOptions() }.Decode(source);
            }
            catch (Exception)
            {
                return false;
            }
            if (result == null)
                return false;
            view.Result = result;
            view.OnScanResult?.Invoke(result);
            if (view.ScanResultCommand?.CanExecute(result) == true)
                view.ScanResultCommand.Execute(result);
            return true;
        }
    }
}
