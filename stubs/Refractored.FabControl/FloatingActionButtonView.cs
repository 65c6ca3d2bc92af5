// Stand-in for Refractored.FabControl (not served): a round 56x56 button showing the icon-font plus glyph that runs Command when tapped.
using Xamarin.Forms;

namespace Refractored.FabControl
{
    public class FloatingActionButtonView : Button
    {
        public FloatingActionButtonView()
        {
            // There are no drawables to name, so the plus is drawn from the icon font.
            WidthRequest = 56;
            HeightRequest = 56;
            CornerRadius = 28;
            ImageSource = new FontImageSource { FontFamily = "icon-font", Glyph = "\uF415", Color = Color.White, Size = 24 };
        }
    }
}
