// Stand-in for Syncfusion.SfNumericUpDown.XForms (paid licence, not served): an entry for the value between - and + buttons that step it.
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericUpDown.XForms
{
    public class SfNumericUpDown : ContentView
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(SfNumericUpDown), 0d, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfNumericUpDown)b)._entry.Text = ((double)n).ToString(CultureInfo.CurrentCulture));
        public static readonly BindableProperty StepValueProperty = BindableProperty.Create(nameof(StepValue), typeof(double), typeof(SfNumericUpDown), 1d);

        private readonly Entry _entry = new Entry { Keyboard = Keyboard.Numeric, Text = "0", HorizontalOptions = LayoutOptions.FillAndExpand };

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double StepValue { get => (double)GetValue(StepValueProperty); set => SetValue(StepValueProperty, value); }

        /// <summary>
        /// The buttons and the entry change Value with no Minimum or Maximum bound, unlike the
        /// library control, which keeps Value within its range.
        /// </summary>
        public SfNumericUpDown()
        {
            _entry.TextChanged += (s, e) =>
            {
                if (double.TryParse(e.NewTextValue, NumberStyles.Float, CultureInfo.CurrentCulture, out var value))
                    Value = value;
            };
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Button { Text = "-", Command = new Command(() => Value -= StepValue) },
                    _entry,
                    new Button { Text = "+", Command = new Command(() => Value += StepValue) }
                }
            };
        }
    }
}
