/*
 * Builds a list cell whose header, right-hand value, info line, visibility and tap command are
 * bindable properties of the cell itself. The constructor makes three styled labels and a tap
 * recognizer. Each is bound to the matching property with the cell as the binding source, so
 * values set on the cell, directly or through its own bindings, reach the layout without a
 * BindingContext. Header and value share one horizontal row above the info line. The value label
 * shows only while ShowValue is true, and ShowValue defaults to false.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewCells
{
    /// <summary>
    /// Table row with a header, an info line and an optional value on the right; a tap runs
    /// TappedCommand.
    /// </summary>
    public class TapViewCell : ViewCell
    {
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(TapViewCell));
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(TapViewCell));
        public static readonly BindableProperty InfoProperty = BindableProperty.Create(nameof(Info), typeof(string), typeof(TapViewCell));
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(string), typeof(TapViewCell));
        public static readonly BindableProperty ShowValueProperty = BindableProperty.Create(nameof(ShowValue), typeof(bool), typeof(TapViewCell), false);
        /// <summary>
        /// Bound at the end of the constructor to the visibility of the cell's layout, not of the
        /// cell itself; it defaults to true.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(TapViewCell), true);

        public ICommand TappedCommand { get => (ICommand)GetValue(TappedCommandProperty); set => SetValue(TappedCommandProperty, value); }
        public string Header { get => (string)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public string Info { get => (string)GetValue(InfoProperty); set => SetValue(InfoProperty, value); }
        public string Value { get => (string)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public bool ShowValue { get => (bool)GetValue(ShowValueProperty); set => SetValue(ShowValueProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        public TapViewCell()
        {
            var header = new Label();
            // Styles are looked up by resource key, so the labels follow the resource dictionary
            // in scope and update when that entry is replaced.
            header.SetDynamicResource(VisualElement.StyleProperty, "list-item-primary");
            header.SetBinding(Label.TextProperty, new Binding(nameof(Header), source: this));

            // EndAndExpand takes the spare width of the row and pushes the value to its right
            // edge, after the header.
            var value = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
            value.SetDynamicResource(VisualElement.StyleProperty, "list-item-secondary");
            value.SetBinding(Label.TextProperty, new Binding(nameof(Value), source: this));
            value.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ShowValue), source: this));

            var info = new Label();
            info.SetDynamicResource(VisualElement.StyleProperty, "list-item-secondary");
            info.SetBinding(Label.TextProperty, new Binding(nameof(Info), source: this));

            var tap = new TapGestureRecognizer();
            // While TappedCommand is null the recognizer has no command, so a tap does nothing.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TappedCommand), source: this));

            View = new StackLayout
            {
                Padding = new Thickness(12, 8),
                Spacing = 2,
                Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { header, value } }, info },
                GestureRecognizers = { tap }
            };
            // This binding is set after View is assigned because it targets the new StackLayout;
            // hiding it hides header, value and info together.
            View.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(IsVisible), source: this));
        }
    }
}
