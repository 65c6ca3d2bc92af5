/*
 * Links its bindable properties to a TrackingViewModel that is created when the view first gets a
 * parent. ToModel copies the four bindable values into the model whenever any of them changes.
 * OnModelPropertyChanged copies Value, RotationValue and ViewText back, so commands that act on
 * the model reach the two-way bindings. The content is built in code only after the model exists,
 * because its buttons and tap gesture take their commands from the model.
 */
using System.ComponentModel;
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.Controls;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    /// <summary>
    /// Shows one TrackingViewModel: name, value (tap to type one), ±1/±5/±10, rotate and remove.
    /// The model takes the services of the page's view model and is kept in step with the bound
    /// properties.
    /// </summary>
    public class TrackingView : ContentView
    {
        /// <summary>
        /// TwoWay by default, so values copied back from the model reach the bound source. Each
        /// callback calls ToModel, which does nothing until ViewModel exists.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(int), typeof(TrackingView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((TrackingView)b).ToModel());
        public static readonly BindableProperty RotationValueProperty = BindableProperty.Create(nameof(RotationValue), typeof(double), typeof(TrackingView), 0d, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((TrackingView)b).ToModel());
        public static readonly BindableProperty ViewTextProperty = BindableProperty.Create(nameof(ViewText), typeof(string), typeof(TrackingView), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((TrackingView)b).ToModel());
        /// <summary>
        /// TrackerId flows only into the model; OnModelPropertyChanged never copies it back.
        /// </summary>
        public static readonly BindableProperty TrackerIdProperty = BindableProperty.Create(nameof(TrackerId), typeof(string), typeof(TrackingView), null, propertyChanged: (b, o, n) => ((TrackingView)b).ToModel());

        public int Value { get => (int)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double RotationValue { get => (double)GetValue(RotationValueProperty); set => SetValue(RotationValueProperty, value); }
        public string ViewText { get => (string)GetValue(ViewTextProperty); set => SetValue(ViewTextProperty, value); }
        public string TrackerId { get => (string)GetValue(TrackerIdProperty); set => SetValue(TrackerIdProperty, value); }

        public TrackingViewModel ViewModel { get; private set; }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Runs on every parent change. The guard keeps the first model and its single
            // PropertyChanged subscription, and skips removal, where Parent is null.
            if (ViewModel != null || Parent == null)
            {
                return;
            }

            // Walks up to the nearest Page, because the view may sit inside nested layouts.
            Element element = Parent;
            while (element != null && !(element is Page))
            {
                element = element.Parent;
            }

            // Services come from the page's BindingContext when it is a ViewModelBase; otherwise
            // the parameterless constructor is used. If the page's context is not set yet at this
            // point, the fallback model stays for the view's lifetime.
            ViewModel = (element as Page)?.BindingContext is ViewModelBase vm
                ? new TrackingViewModel(vm.NavigationService, vm.EventAggregator, vm.UserDialogs)
                : new TrackingViewModel();
            // The first copy happens before subscribing, so the model's change notifications from
            // it are not echoed back into the bindable properties.
            ToModel();
            ViewModel.PropertyChanged += OnModelPropertyChanged;
            Content = CreateContent();
            Content.BindingContext = ViewModel;
        }

        private void ToModel()
        {
            if (ViewModel == null)
            {
                return;
            }
            ViewModel.Value = Value;
            ViewModel.RotationValue = RotationValue;
            ViewModel.ViewText = ViewText;
            ViewModel.TrackerId = TrackerId;
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Setting a bindable property here fires its callback, and ToModel then copies all
                // four values into the model again.
                case nameof(TrackingViewModel.Value): Value = ViewModel.Value; break;
                case nameof(TrackingViewModel.RotationValue): RotationValue = ViewModel.RotationValue; break;
                case nameof(TrackingViewModel.ViewText): ViewText = ViewModel.ViewText; break;
            }
        }

        private View CreateContent()
        {
            var name = new Entry { Placeholder = Helper.GetTranslationText("Name"), HorizontalTextAlignment = TextAlignment.Center };
            name.SetBinding(Entry.TextProperty, nameof(TrackingViewModel.ViewText), BindingMode.TwoWay);

            var value = new Label { FontSize = 48, HorizontalTextAlignment = TextAlignment.Center };
            value.SetBinding(Label.TextProperty, nameof(TrackingViewModel.Value));
            // The tap takes the command straight from the model instance rather than through a
            // binding.
            value.GestureRecognizers.Add(new TapGestureRecognizer { Command = ViewModel.AskUserForValueCommand });

            var steps = new Grid { ColumnSpacing = 4, RowSpacing = 4 };
            // Row 0 holds the minus steps and row 1 the plus steps. Row 2 has Rotate in column 0
            // and Delete in column 2, leaving column 1 empty.
            AddStep(steps, "-10", nameof(TrackingViewModel.MinusTenCommand), 0, 0);
            AddStep(steps, "-5", nameof(TrackingViewModel.MinusFiveCommand), 0, 1);
            AddStep(steps, "-1", nameof(TrackingViewModel.MinusOneCommand), 0, 2);
            AddStep(steps, "+1", nameof(TrackingViewModel.PlusOneCommand), 1, 0);
            AddStep(steps, "+5", nameof(TrackingViewModel.PlusFiveCommand), 1, 1);
            AddStep(steps, "+10", nameof(TrackingViewModel.PlusTenCommand), 1, 2);
            AddStep(steps, Helper.GetTranslationText("Rotate"), nameof(TrackingViewModel.RotateCommand), 2, 0);
            AddStep(steps, Helper.GetTranslationText("Delete"), nameof(TrackingViewModel.RemoveViewCommand), 2, 2);

            var layout = new StackLayout { Padding = 8, WidthRequest = 220, Children = { name, value, steps } };
            // Rotates the whole card by RotationValue, in degrees.
            layout.SetBinding(RotationProperty, nameof(TrackingViewModel.RotationValue));
            return new Frame { Padding = 0, Margin = 4, CornerRadius = 4, Content = layout };
        }

        private static void AddStep(Grid grid, string text, string command, int row, int column)
        {
            var button = new Button { Text = text };
            // The command is read once, when the binding first resolves against the
            // BindingContext, which OnParentSet assigns after CreateContent returns.
            button.SetBinding(Button.CommandProperty, command, BindingMode.OneTime);
            grid.Children.Add(button, column, row);
        }
    }
}
