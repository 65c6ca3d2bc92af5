// Stand-in for Syncfusion.SfAutoComplete.XForms (paid licence, not served): an entry with tappable suggestions filtered from its source.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfAutoComplete.XForms
{
    public enum SuggestionBoxPlacement
    {
        Bottom,
        Top
    }

    public class SfAutoComplete : ContentView
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfAutoComplete), null);
        public static readonly BindableProperty AutoCompleteSourceProperty = BindableProperty.Create(nameof(AutoCompleteSource), typeof(IEnumerable), typeof(SfAutoComplete), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfAutoComplete), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfAutoComplete), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfAutoComplete)b).ShowText());
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(SfAutoComplete), -1d, propertyChanged: (b, o, n) => ((SfAutoComplete)b)._entry.FontSize = (double)n);

        private readonly Entry _entry = new Entry();
        private readonly StackLayout _suggestions = new StackLayout { IsVisible = false };
        private readonly StackLayout _stack = new StackLayout { Spacing = 0 };
        private bool _showing;
        private SuggestionBoxPlacement _placement;

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public IEnumerable AutoCompleteSource { get => (IEnumerable)GetValue(AutoCompleteSourceProperty); set => SetValue(AutoCompleteSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public string DisplayMemberPath { get; set; }
        public bool ShowSuggestionsOnFocus { get; set; } = true;
        public int MinimumPrefixCharacters { get; set; } = 1;

        public SuggestionBoxPlacement SuggestionBoxPlacement
        {
            get => _placement;
            set
            {
                _placement = value;
                _stack.Children.Clear();
                _stack.Children.Add(value == SuggestionBoxPlacement.Top ? _suggestions : _entry);
                _stack.Children.Add(value == SuggestionBoxPlacement.Top ? _entry : _suggestions);
            }
        }

        public SfAutoComplete()
        {
            SuggestionBoxPlacement = SuggestionBoxPlacement.Bottom;
            Content = _stack;
            // Typing changes Text only; SelectedItem stays until a suggestion is picked.
            _entry.TextChanged += (s, e) =>
            {
                if (_showing)
                    return;
                Text = e.NewTextValue;
                Suggest(e.NewTextValue ?? "", MinimumPrefixCharacters);
            };
            _entry.Focused += (s, e) =>
            {
                if (ShowSuggestionsOnFocus)
                    Suggest(_entry.Text ?? "", 0);
            };
        }

        private void ShowText()
        {
            _showing = true;
            _entry.Text = Text;
            _showing = false;
        }

        private string Display(object item)
        {
            if (item == null || string.IsNullOrEmpty(DisplayMemberPath))
                return item?.ToString();
            return item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item)?.ToString();
        }

        private void Suggest(string text, int minimum)
        {
            _suggestions.Children.Clear();
            var source = DataSource ?? AutoCompleteSource;
            // Matching here is always a case-insensitive prefix test on the displayed text, and
            // the stub has no SuggestionMode; the Syncfusion control picks its test by
            // SuggestionMode, which defaults to StartsWith and can also be set to Contains,
            // EndsWith, Equals, case-sensitive forms or a custom filter.
            var matches = text.Length < minimum || source == null
                ? Enumerable.Empty<object>()
                : source.Cast<object>().Where(x => Display(x)?.StartsWith(text, System.StringComparison.OrdinalIgnoreCase) == true);
            foreach (var item in matches)
            {
                var label = new Label { Text = Display(item), Padding = new Thickness(8, 6) };
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Pick(item)) });
                _suggestions.Children.Add(label);
            }
            _suggestions.IsVisible = _suggestions.Children.Count > 0;
        }

        private void Pick(object item)
        {
            _suggestions.Children.Clear();
            _suggestions.IsVisible = false;
            if (DataSource != null)
                SelectedItem = item;
            Text = Display(item);
        }
    }
}
