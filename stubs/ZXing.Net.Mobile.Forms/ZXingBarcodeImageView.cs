// Stand-in for ZXing.Net.Mobile.Forms' ZXingBarcodeImageView (not served): encodes BarcodeValue with ZXing's writer into Matrix.
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeValueProperty = Create(nameof(BarcodeValue), typeof(string), null);
        public static readonly BindableProperty BarcodeFormatProperty = Create(nameof(BarcodeFormat), typeof(BarcodeFormat), BarcodeFormat.QR_CODE);
        public static readonly BindableProperty BarcodeOptionsProperty = Create(nameof(BarcodeOptions), typeof(EncodingOptions), null);

        public string BarcodeValue { get => (string)GetValue(BarcodeValueProperty); set => SetValue(BarcodeValueProperty, value); }
        public BarcodeFormat BarcodeFormat { get => (BarcodeFormat)GetValue(BarcodeFormatProperty); set => SetValue(BarcodeFormatProperty, value); }
        public EncodingOptions BarcodeOptions { get => (EncodingOptions)GetValue(BarcodeOptionsProperty); set => SetValue(BarcodeOptionsProperty, value); }

        /// <summary>The encoded barcode (set modules are black), or null when the value does not fit the format; Matrix.ToString() draws it as text.</summary>
        public BitMatrix Matrix { get; private set; }

        private static BindableProperty Create(string name, System.Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(ZXingBarcodeImageView), defaultValue, propertyChanged: (b, o, n) => ((ZXingBarcodeImageView)b).Encode());

        private void Encode()
        {
            try
            {
                Matrix = string.IsNullOrEmpty(BarcodeValue) ? null
                    : new BarcodeWriterGeneric { Format = BarcodeFormat, Options = BarcodeOptions ?? new EncodingOptions() }.Encode(BarcodeValue);
            }
            catch (System.Exception)
            {
                // A value the format cannot hold (e.g. UPC_A needs 11 or 12 digits) shows no barcode.
                Matrix = null;
            }
            OnPropertyChanged(nameof(Matrix));
        }
    }
}
