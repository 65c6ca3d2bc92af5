// Stand-in for Amporis.Xamarin.Forms.ColorPicker (not served): a colour swatch beside an entry for its hex value.
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Amporis.Xamarin.Forms.ColorPicker
{
    public class ColorPickerEntry : ContentView
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(ColorPickerEntry), Color.Default, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ColorPickerEntry)b).ShowColor());

        private static readonly Regex Hex = new Regex("^#?([0-9a-fA-F]{3,4}|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})$");
        private readonly BoxView _swatch = new BoxView { WidthRequest = 32, HeightRequest = 32 };
        private readonly Entry _entry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

        public ColorPickerEntry()
        {
            // Text that is no valid hex colour leaves Color as it is.
            _entry.TextChanged += (s, e) =>
            {
                if (e.NewTextValue != null && Hex.IsMatch(e.NewTextValue.Trim()))
                    Color = Color.FromHex(e.NewTextValue.Trim());
            };
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _swatch, _entry } };
            ShowColor();
        }

        private void ShowColor()
        {
            _swatch.Color = Color;
            if (!Hex.IsMatch(_entry.Text?.Trim() ?? "") || Color.FromHex(_entry.Text.Trim()) != Color)
                _entry.Text = Color.IsDefault ? "" : Color.ToHex();
        }
    }
}
