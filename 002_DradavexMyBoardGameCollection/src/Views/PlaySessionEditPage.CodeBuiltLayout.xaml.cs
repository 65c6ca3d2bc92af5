/*
 * Builds the play-session edit page in code, binding form controls to Item fields and buttons to
 * view-model commands.
 */
using System;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.SfNumericUpDown.XForms;
using Syncfusion.XForms.Buttons;
using Dradavex.MyBoardGameCollection.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaySessionEditPage : Base.EditContentPage
    {
        /// <summary>
        /// The form hides while IsLoading is true, and the spinner shows in its place.
        /// </summary>
        private void InitializeComponent()
        {
            parentPage = this;
            if (StyleId == null)
            {
                StyleId = "parentPage";
            }

            SetBinding(TitleProperty, new Binding("PageTitle"));
            BackgroundColor = (Color)Application.Current.Resources["BackgroundColor"];

            var rootGrid = new Grid { RowSpacing = 0d };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contentGrid = new Grid { ColumnSpacing = 0d };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Action buttons
            var cancelButton = new SfButton
            {
                Style = (Style)Application.Current.Resources["edit-action-buttons-cancel"],
                Text = (string)new TranslatePascalExtension { Text = "Cancel" }.ProvideValue(null)
            };
            Grid.SetColumn(cancelButton, 0);
            cancelButton.SetBinding(IsVisibleProperty, new Binding("ShowActionButtons", BindingMode.OneWay));
            cancelButton.SetBinding(SfButton.CommandProperty, new Binding("CloseCommand", BindingMode.OneTime));
            contentGrid.Children.Add(cancelButton);

            var acceptButton = new SfButton
            {
                Style = (Style)Application.Current.Resources["edit-action-buttons-accept"],
                Text = (string)new TranslatePascalExtension { Text = "Add" }.ProvideValue(null)
            };
            Grid.SetColumn(acceptButton, 1);
            acceptButton.SetBinding(IsVisibleProperty, new Binding("ShowActionButtons", BindingMode.OneWay));
            acceptButton.SetBinding(SfButton.CommandProperty, new Binding("SaveCommand", BindingMode.OneTime));
            contentGrid.Children.Add(acceptButton);

            var loadingIndicator = new ActivityIndicator();
            Grid.SetRow(loadingIndicator, 1);
            Grid.SetColumn(loadingIndicator, 0);
            Grid.SetColumnSpan(loadingIndicator, 2);
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading", BindingMode.OneWay));
            loadingIndicator.SetBinding(IsVisibleProperty, new Binding("IsLoading", BindingMode.OneWay));
            contentGrid.Children.Add(loadingIndicator);

            var scrollView = new ScrollView();
            Grid.SetRow(scrollView, 1);
            Grid.SetColumn(scrollView, 0);
            Grid.SetColumnSpan(scrollView, 2);

            // Form
            var formGrid = new Grid
            {
                RowSpacing = 0d,
                ColumnSpacing = 8d,
                Margin = new Thickness(16d, 8d, 16d, 8d)
            };
            for (int row = 0; row < 11; row++)
            {
                formGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9d, GridUnitType.Star) });
            formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
            formGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6d, GridUnitType.Star) });
            formGrid.SetBinding(IsVisibleProperty, new Binding("IsLoading", BindingMode.OneWay, (IValueConverter)Application.Current.Resources["InverseBoolConverter"]));

            var gameLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "Game" }.ProvideValue(null)
            };
            Grid.SetRow(gameLabel, 0);
            Grid.SetColumn(gameLabel, 0);
            Grid.SetColumnSpan(gameLabel, 2);
            formGrid.Children.Add(gameLabel);

            var gameAutoComplete = new SfAutoComplete
            {
                Style = (Style)Application.Current.Resources["edit-autocomplete"],
                DisplayMemberPath = "Name",
                ShowSuggestionsOnFocus = false,
                MinimumPrefixCharacters = 1
            };
            Grid.SetRow(gameAutoComplete, 1);
            Grid.SetColumn(gameAutoComplete, 0);
            Grid.SetColumnSpan(gameAutoComplete, 2);
            gameAutoComplete.SetBinding(SfAutoComplete.DataSourceProperty, new Binding("SupportingData.BoardGames", BindingMode.OneWay));
            gameAutoComplete.SetBinding(SfAutoComplete.SelectedItemProperty, new Binding("Item.SelectedBoardGame", BindingMode.TwoWay));
            gameAutoComplete.SetBinding(SfAutoComplete.TextProperty, new Binding("Item.BoardGameName", BindingMode.TwoWay));
            formGrid.Children.Add(gameAutoComplete);

            var numberOfPlaysLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "NumberOfPlays" }.ProvideValue(null)
            };
            Grid.SetRow(numberOfPlaysLabel, 0);
            Grid.SetColumn(numberOfPlaysLabel, 2);
            formGrid.Children.Add(numberOfPlaysLabel);

            var numberOfPlaysUpDown = new SfNumericUpDown
            {
                Style = (Style)Application.Current.Resources["edit-numericupdown"],
                StepValue = 1d
            };
            Grid.SetRow(numberOfPlaysUpDown, 1);
            Grid.SetColumn(numberOfPlaysUpDown, 2);
            numberOfPlaysUpDown.SetBinding(SfNumericUpDown.ValueProperty, new Binding("Item.NumberOfPlays", BindingMode.TwoWay));
            formGrid.Children.Add(numberOfPlaysUpDown);

            var locationLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "Location" }.ProvideValue(null)
            };
            Grid.SetRow(locationLabel, 2);
            Grid.SetColumn(locationLabel, 0);
            formGrid.Children.Add(locationLabel);

            var locationAutoComplete = new SfAutoComplete
            {
                Style = (Style)Application.Current.Resources["edit-autocomplete"],
                DisplayMemberPath = "Name"
            };
            Grid.SetRow(locationAutoComplete, 3);
            Grid.SetColumn(locationAutoComplete, 0);
            locationAutoComplete.SetBinding(SfAutoComplete.DataSourceProperty, new Binding("SupportingData.Locations", BindingMode.OneWay));
            locationAutoComplete.SetBinding(SfAutoComplete.SelectedItemProperty, new Binding("Item.SelectedLocation", BindingMode.TwoWay));
            locationAutoComplete.SetBinding(SfAutoComplete.TextProperty, new Binding("Item.LocationName", BindingMode.TwoWay));
            formGrid.Children.Add(locationAutoComplete);

            var finishedLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                HorizontalOptions = LayoutOptions.Center,
                Text = (string)new TranslateUpperExtension { Text = "Finished" }.ProvideValue(null)
            };
            Grid.SetRow(finishedLabel, 2);
            Grid.SetColumn(finishedLabel, 1);
            formGrid.Children.Add(finishedLabel);

            var finishedCheckBox = new CheckBox
            {
                Style = (Style)Application.Current.Resources["edit-checkbox"],
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(finishedCheckBox, 3);
            Grid.SetColumn(finishedCheckBox, 1);
            finishedCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("Item.HasFinished", BindingMode.TwoWay));
            formGrid.Children.Add(finishedCheckBox);

            var playtimeLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "PlaytimeMin" }.ProvideValue(null)
            };
            Grid.SetRow(playtimeLabel, 2);
            Grid.SetColumn(playtimeLabel, 2);
            formGrid.Children.Add(playtimeLabel);

            var playtimeUpDown = new SfNumericUpDown
            {
                Style = (Style)Application.Current.Resources["edit-numericupdown"],
                StepValue = 5d
            };
            Grid.SetRow(playtimeUpDown, 3);
            Grid.SetColumn(playtimeUpDown, 2);
            playtimeUpDown.SetBinding(SfNumericUpDown.ValueProperty, new Binding("Item.MinutesPlayed", BindingMode.TwoWay));
            formGrid.Children.Add(playtimeUpDown);

            var playedOnLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "PlayedOn" }.ProvideValue(null)
            };
            Grid.SetRow(playedOnLabel, 4);
            Grid.SetColumn(playedOnLabel, 0);
            Grid.SetColumnSpan(playedOnLabel, 3);
            formGrid.Children.Add(playedOnLabel);

            var playedOnLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1d
            };
            Grid.SetRow(playedOnLayout, 5);
            Grid.SetColumn(playedOnLayout, 0);
            Grid.SetColumnSpan(playedOnLayout, 3);

            var playedOnDatePicker = new DatePicker
            {
                Style = (Style)Application.Current.Resources["edit-datepicker"],
                Format = "D"
            };
            Grid.SetRow(playedOnDatePicker, 5);
            Grid.SetColumn(playedOnDatePicker, 0);
            Grid.SetColumnSpan(playedOnDatePicker, 2);
            playedOnDatePicker.SetBinding(DatePicker.DateProperty, new Binding("Item.PlayedOnDate", BindingMode.TwoWay));
            playedOnLayout.Children.Add(playedOnDatePicker);

            var playedOnTimePicker = new TimePicker
            {
                Style = (Style)Application.Current.Resources["edit-timepicker"]
            };
            Grid.SetRow(playedOnTimePicker, 5);
            Grid.SetColumn(playedOnTimePicker, 2);
            playedOnTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("Item.PlayedOnTime", BindingMode.TwoWay));
            playedOnLayout.Children.Add(playedOnTimePicker);
            formGrid.Children.Add(playedOnLayout);

            var notesLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "Notes" }.ProvideValue(null)
            };
            Grid.SetRow(notesLabel, 6);
            Grid.SetColumn(notesLabel, 0);
            Grid.SetColumnSpan(notesLabel, 3);
            formGrid.Children.Add(notesLabel);

            var notesEditor = new Editor
            {
                Style = (Style)Application.Current.Resources["edit-editor"]
            };
            Grid.SetRow(notesEditor, 7);
            Grid.SetColumn(notesEditor, 0);
            Grid.SetColumnSpan(notesEditor, 3);
            notesEditor.SetBinding(Editor.TextProperty, new Binding("Item.Notes", BindingMode.TwoWay));
            formGrid.Children.Add(notesEditor);

            var playersLabel = new Label
            {
                Style = (Style)Application.Current.Resources["text-header"],
                Text = (string)new TranslateUpperExtension { Text = "Players" }.ProvideValue(null),
                Padding = new Thickness(0d, 8d, 0d, 0d)
            };
            Grid.SetRow(playersLabel, 8);
            Grid.SetColumn(playersLabel, 0);
            Grid.SetColumnSpan(playersLabel, 3);
            formGrid.Children.Add(playersLabel);

            var playersLayout = new StackLayout { Spacing = 0d };
            Grid.SetRow(playersLayout, 9);
            Grid.SetColumn(playersLayout, 0);
            Grid.SetColumnSpan(playersLayout, 3);
            playersLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Item.PlaySessionPlayers", BindingMode.TwoWay));
            BindableLayout.SetItemTemplate(playersLayout, new DataTemplate(LoadPlayerTemplate));
            formGrid.Children.Add(playersLayout);

            var addPlayerButton = new Button
            {
                Style = (Style)Application.Current.Resources["button"],
                FontSize = (double)Application.Current.Resources["FontSizeTiny"],
                Text = (string)new TranslateExtension { Text = "AddPlayer" }.ProvideValue(null),
                Margin = new Thickness(0d, 8d, 0d, 8d)
            };
            Grid.SetRow(addPlayerButton, 10);
            Grid.SetColumn(addPlayerButton, 0);
            Grid.SetColumnSpan(addPlayerButton, 3);
            addPlayerButton.SetBinding(Button.CommandProperty, new Binding("AddPlayerCommand", BindingMode.OneTime));
            formGrid.Children.Add(addPlayerButton);

            scrollView.Content = formGrid;
            contentGrid.Children.Add(scrollView);
            rootGrid.Children.Add(contentGrid);

            // Advertisement area
            AdContent = new StackLayout();
            if (AdContent.StyleId == null)
            {
                AdContent.StyleId = "AdContent";
            }
            Grid.SetRow(AdContent, 1);
            rootGrid.Children.Add(AdContent);

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("parentPage", this);
            nameScope.RegisterName("AdContent", AdContent);

            Content = rootGrid;
        }
    }
}
