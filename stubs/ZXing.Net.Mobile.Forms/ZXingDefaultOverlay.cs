// Stand-in for ZXing.Net.Mobile.Forms' ZXingDefaultOverlay (not served): the red aiming line over the scanner.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingDefaultOverlay : Grid
    {
        public ZXingDefaultOverlay()
        {
            Children.Add(new BoxView { Color = Color.Red, HeightRequest = 3, VerticalOptions = LayoutOptions.Center, Margin = new Thickness(16, 0) });
        }
    }
}
