/*
 * A date field built as a two-column grid: a label showing the selected date, a clear icon and an
 * underline share the first column, and a calendar icon fills the second. Tapping the control
 * opens a date prompt; confirming it, or tapping the clear icon, changes SelectedValue and then
 * executes SelectedValueChangedCommand with a null parameter. Each change to SelectedValue or the
 * command calls UpdateUI, which shows the clear icon only when a date is set and refreshes the
 * label text. On UWP, a one-unit black border replaces the underline.
 */
using Acr.UserDialogs;
using Prism.Commands;
using System;
using System.Windows.Input;
using Dradavex.MyBoardGameCollection.Resources;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
    public class DateControl : GridEx
    {
        /// <summary>
        /// Set while the date prompt is awaited, so repeated taps cannot open a second prompt.
        /// </summary>
        private bool _isDialogOpen = false;
        private readonly LabelEx _lbl;
        private readonly Glyph _clearIcon;
        private readonly Glyph _calendarIcon;

        #region Properties

        public static readonly BindableProperty SelectedValueChangedCommandProperty =
        BindableProperty.Create(
                    nameof(SelectedValueChangedCommand),
                    typeof(ICommand),
                    typeof(DateControl),
                    null,
                    BindingMode.OneWay,
            propertyChanged: HandleSelectedValueChangedCommandChanged);

        /// <summary>
        /// Besides raising the change notification, this refreshes the label and clear icon
        /// whenever the command is rebound.
        /// </summary>
        private static void HandleSelectedValueChangedCommandChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = (DateControl)bindable;
            item.SelectedValueChangedCommand = (ICommand)newvalue;
            item.OnPropertyChanged(nameof(SelectedValueChangedCommand));
            item.UpdateUI();
        }

        public ICommand SelectedValueChangedCommand
        {
            get { return (ICommand)GetValue(SelectedValueChangedCommandProperty); }
            set { SetValue(SelectedValueChangedCommandProperty, value); }
        }
        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(
                        nameof(SelectedValue),
                        typeof(DateTime?),
                        typeof(DateControl),
                        null,
                        BindingMode.TwoWay,
                propertyChanged: HandleSelectedValueChanged);

        /// <summary>
        /// Runs for both bound and local changes, including the clear icon and the prompt result,
        /// so the label and clear icon always follow the current value.
        /// </summary>
        private static void HandleSelectedValueChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = (DateControl)bindable;
            item.SelectedValue = (DateTime?)newvalue;
            item.OnPropertyChanged(nameof(SelectedValue));
            item.UpdateUI();
        }

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }
        #endregion

        public DateControl()
        {
            ColumnSpacing = 0;
            RowDefinitions =
            new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Star }
            };
            ColumnDefinitions =
            new ColumnDefinitionCollection
            {
                new ColumnDefinition {Width = GridLength.Star },
                new ColumnDefinition {Width = GridLength.Auto },
            };

            // Taps on the control open the date prompt; the calendar icon is input-transparent so
            // its taps reach this command too.
            TappedCommand = new DelegateCommand(async () =>
            {
                await ShowDateSelection();
                return;
            });

            // The black background seen through a one-unit padding around a white view spanning
            // both columns draws a thin border on UWP.
            if (Device.RuntimePlatform == "UWP")
            {
                BackgroundColor = Color.Black;
                Padding = new Thickness(1);
                Children.Add(new ContentView() { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand }, 0, 2, 0, 1);
            }

            // The label and the end-aligned clear icon share column 0, so the icon overlays the
            // right edge of the text area.
            Children.Add(_lbl = new LabelEx() { VerticalOptions = LayoutOptions.FillAndExpand, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(8, 0, 0, 0) }, 0, 0);
            Children.Add(
                _clearIcon = new Glyph
                {
                    GlyphName = "\uF156",
                    GlyphColor = ResourceHelper.Get<Color>("TextTertiaryColor"),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    GlyphSize = 14,
                    TappedCommand = new DelegateCommand(() =>
                    {
                        // Clearing sets the value first, so the command sees the null value when
                        // it executes.
                        SelectedValue = null;
                        SelectedValueChangedCommand?.Execute(null);
                        return;
                    }),
                    Margin = new Thickness(0, 0, 4, 0)
                }, 0, 0);
            // On other platforms, a one-unit line at the bottom of column 0 acts as an underline
            // instead of the border.
            if (Device.RuntimePlatform != "UWP")
            {
                Children.Add(
                        new ContentView()
                        { HeightRequest = 1, BackgroundColor = ResourceHelper.Get<Color>("TextTertiaryColor"), VerticalOptions = LayoutOptions.End }
                    , 0, 0);
            }

            Children.Add(
                    _calendarIcon = new Glyph
                    {
                        GlyphName = "屢",
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(0, 0, 4, 0),
                        InputTransparent = true
                    }, 1, 0);
            // This sets the initial label text and hides the clear icon while no date is selected.
            UpdateUI();
        }

        private async System.Threading.Tasks.Task ShowDateSelection()
        {
            if (_isDialogOpen)
            {
                return;
            }
            try
            {
                _isDialogOpen = true;
                // The current value is passed as the preselected date; a cancelled prompt leaves
                // SelectedValue unchanged and does not execute the command.
                var result = await UserDialogs.Instance.DatePromptAsync(title: AppResources.SelectDate, selectedDate: this.SelectedValue);
                if (result.Ok)
                {
                    this.SelectedValue = result.SelectedDate;
                    SelectedValueChangedCommand?.Execute(null);
                }
            }
            finally
            {
                // The flag is reset in finally, so a failing prompt does not block later taps.
                _isDialogOpen = false;
            }
        }

        private void UpdateUI()
        {
            // The null checks cover a call that arrives before the constructor has assigned these
            // fields.
            if (_clearIcon != null)
            {
                if (this.SelectedValue == null)
                {
                    _clearIcon.IsVisible = false;
                }
                else
                {
                    _clearIcon.IsVisible = true;
                }
            }
            if (_lbl != null)
            {
                _lbl.Text = Helper.ConvertDateToUIString(this.SelectedValue);
            }
        }
    }
}
