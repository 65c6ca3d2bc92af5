// Stand-in for ZXing.Net.Mobile's ZXing.Mobile options (not served): the scanning options the app sets, used to decode scans.
using System.Collections.Generic;
using ZXing.Common;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool TryInverted { get; set; }
        public bool? PureBarcode { get; set; }
        /// <summary>
        /// Both delays are only stored; the library waits this long between analysed frames and
        /// between scans.
        /// </summary>
        public int DelayBetweenAnalyzingFrames { get; set; } = 150;
        public int DelayBetweenContinuousScans { get; set; }
        public bool UseNativeScanning { get; set; }

        internal DecodingOptions ToDecodingOptions() => new DecodingOptions
        {
            PossibleFormats = PossibleFormats?.Count > 0 ? PossibleFormats : null,
            TryHarder = TryHarder ?? false,
            TryInverted = TryInverted,
            PureBarcode = PureBarcode ?? false
        };
    }
}
