/*
 * Shows a selected text value in a bordered box, or a dimmer placeholder when the value is null or
 * empty. Beside it sits either a plus glyph that runs a bound command or, when no command is
 * bound, a search glyph. The constructor builds every child view once and keeps the ones it later
 * changes. Changing the bound command, the bound text or the placeholder text calls UpdateView,
 * which rebuilds both label texts and chooses one view from each pair. On UWP the box gets a full
 * gray outline; on other platforms it gets a gray bottom line.
 */
using System.Windows.Input;
using Prism.Commands;
using Dradavex.MyBoardGameCollection.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class SelectionControl : GridEx
    {
        /// <summary>
        /// Label for the bound text; once UpdateView has run, this label and _empty are never
        /// visible together.
        /// </summary>
        private Label _value;
        private Label _empty;
        /// <summary>
        /// Backing value for EmptyText; it is not bindable, so it changes only through the setter.
        /// </summary>
        private string _emptyText;
        private Glyph _plusButton;
        private Glyph _searchGlyph;

        /// <summary>
        /// Whether this command is null decides the trailing glyph: non-null shows the plus glyph
        /// wired to it, and null shows the search glyph.
        /// </summary>
        public static readonly BindableProperty AddCommandProperty = BindableProperty.Create(nameof(AddCommand), typeof(ICommand), typeof(SelectionControl), null, BindingMode.TwoWay, null, HandleAddCommandChanged);

        private static void HandleAddCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var view = (SelectionControl)bindable;
            view.AddCommand = (ICommand)newvalue;
            // Forwards the command to the plus glyph so that a tap on the glyph runs it.
            view._plusButton.TappedCommand = view.AddCommand;
            view.UpdateView();
        }

        public ICommand AddCommand
        {
            get { return (ICommand)GetValue(AddCommandProperty); }
            set { SetValue(AddCommandProperty, value); }
        }

        public static readonly BindableProperty TextValueProperty = BindableProperty.Create(nameof(TextValue), typeof(string), typeof(SelectionControl), null, BindingMode.TwoWay, null, HandleTextValueChanged);

        /// <summary>
        /// Runs on every change to the bound text, including changes pushed by a binding, so the
        /// labels follow the source.
        /// </summary>
        private static void HandleTextValueChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var view = (SelectionControl)bindable;
            view.TextValue = (string)newvalue;
            view.UpdateView();
        }

        public string TextValue
        {
            get { return (string)GetValue(TextValueProperty); }
            set { SetValue(TextValueProperty, value); }
        }

        /// <summary>
        /// The placeholder is shown whenever TextValue is empty, and setting it refreshes the view
        /// immediately.
        /// </summary>
        public string EmptyText
        {
            get { return _emptyText; }
            set
            {
                _emptyText = value;
                UpdateView();
            }
        }
        
        /// <summary>
        /// Applies only to the value label; the placeholder keeps its own line break mode.
        /// </summary>
        public LineBreakMode LineBreakMode
        {
            get { return _value.LineBreakMode; }
            set { _value.LineBreakMode = value; }
        }
        
        public Color TextColor
        {
            get { return _value.TextColor; }
            set
            {
                _value.TextColor = value;
                // The placeholder gets the same color at alpha 0x66. ToHex gives #AARRGGBB and
                // Substring(3) drops the # and the alpha, so red #FFFF0000 becomes #66FF0000.
                // Until this setter runs, the placeholder keeps TextTertiaryColor.
                _empty.TextColor = Color.FromHex("#66" + value.ToHex().Substring(3));
            }
        }
        
        public SelectionControl()
        {
            // No gap between the star text column and the auto glyph column.
            ColumnSpacing = 0;

            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition() { Height = GridLength.Auto }
            };

            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition() { Width = GridLength.Star },
                new ColumnDefinition() { Width = GridLength.Auto },
            };

            // The gray grid background shows through the 1-unit padding around the white inner
            // view, which draws a 1-unit outline.
            if (Device.RuntimePlatform == "UWP")
            {
                BackgroundColor = Color.Gray;
                Padding = 1d;

                var border = new ContentView()
                {
                    BackgroundColor = Color.White,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                // Added before the labels and glyphs, so it is drawn beneath them.
                Children.Add(border, 0, 0);
                // Set the border to span 2 columns
                Grid.SetColumnSpan(border, 2);
            }

            Children.Add(new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = ResourceHelper.Get<double>("FontSizeTiny"),
                Text = "",
                Margin = new Thickness(8, 6, 0, 6),
            }, out _value);

            Children.Add(new Label
            {
                FontSize = ResourceHelper.Get<double>("FontSizeSmall"),
                Text = "",
                TextColor = ResourceHelper.Get<Color>("TextTertiaryColor"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(8, 6, 0, 6),
            }, out _empty);

            // InputTransparent lets taps on the search glyph reach the views under it.
            Children.Add(new Glyph
            {
                GlyphName = "\uF349",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0,4,4,4),
                GlyphSize = 14,
                GlyphColor = ResourceHelper.Get<Color>("TextSecondaryColor"),
                InputTransparent = true,
            }, out _searchGlyph);

            Children.Add(new Glyph
            {
                GlyphName = "\uF415",
                Margin = new Thickness(0,0,2,0)
            }, out _plusButton, 1);

            // On these platforms a 1-unit gray strip aligned to the bottom draws an underline
            // instead of the outline.
            if (Device.RuntimePlatform != "UWP")
            {
                Children.Add(new ContentView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.End,
                    BackgroundColor = Color.Gray,
                });
            }
        }

        /// <summary>
        /// Reads all three inputs on each call, so the same values always produce the same visible
        /// state, whatever order they were set in.
        /// </summary>
        private void UpdateView()
        {
            _plusButton.IsVisible = AddCommand != null;
            _searchGlyph.IsVisible = AddCommand == null;

            _value.Text = TextValue;
            _empty.Text = EmptyText;

            // An empty string is handled like null; for example, TextValue "" hides the value
            // label and shows the placeholder.
            if (string.IsNullOrEmpty(TextValue))
            {
                _value.IsVisible = false;
                _empty.IsVisible = true;
            }
            else
            {
                _value.IsVisible = true;
                _empty.IsVisible = false;
            }
        }
    }
}
