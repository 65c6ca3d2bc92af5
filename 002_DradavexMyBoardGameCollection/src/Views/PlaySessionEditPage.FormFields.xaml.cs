/*
 * Builds the play-session edit form in code. Each control is a field, bound by path to whatever
 * BindingContext the page gets, and then stacked in a scroll view that is placed into the page
 * content. The context must expose PageTitle, ShowActionButtons, IsLoading, the commands,
 * SupportingData lists and an Item holding the session's values. Two-way bindings write user edits
 * back into Item; the other bindings use each property's default mode.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dradavex.MyBoardGameCollection.ViewModels;
using Syncfusion.SfAutoComplete.XForms;
using Syncfusion.XForms.Buttons;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaySessionEditPage : Base.EditContentPage
    {
        private readonly Button CloseButton = new Button { Text = "Close" };
        private readonly Button SaveButton = new Button { Text = "Save" };
        private readonly ActivityIndicator LoadingIndicator = new ActivityIndicator();
        private readonly SfAutoComplete BoardGameNamePicker = new SfAutoComplete();
        private readonly Entry NumberOfPlaysEntry = new Entry { Keyboard = Keyboard.Numeric };
        private readonly SfAutoComplete LocationNamePicker = new SfAutoComplete();
        private readonly SfCheckBox HasFinishedCheckBox = new SfCheckBox { Text = "Finished" };
        private readonly Entry MinutesPlayedEntry = new Entry { Keyboard = Keyboard.Numeric };
        private readonly DatePicker PlayedOnDatePicker = new DatePicker();
        private readonly TimePicker PlayedOnTimePicker = new TimePicker();
        private readonly Editor NotesEditor = new Editor();
        private readonly ListView PlaySessionPlayerCollection = new ListView();
        private readonly Button AddPlayerButton = new Button { Text = "Add player" };

        public PlaySessionEditPage()
        {
            // Runs first so that the XAML-defined content and parentPage exist before the bindings
            // and the layout insertion below use them.
            InitializeComponent();

            // The title and busy state are bound on parentPage, not on this page directly.
            parentPage.SetBinding(Base.EditContentPage.PageTitleProperty, new Binding("PageTitle"));

            // Close and Save share ShowActionButtons, so both buttons show or hide together.
            CloseButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowActionButtons"));
            CloseButton.SetBinding(Button.CommandProperty, new Binding("CloseCommand"));
            SaveButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowActionButtons"));
            SaveButton.SetBinding(Button.CommandProperty, new Binding("SaveCommand"));

            // IsLoading drives three things: the busy flag, the spinner animation and the
            // spinner's visibility, so the indicator is hidden whenever loading is false.
            parentPage.SetBinding(Base.EditContentPage.IsBusyProperty, new Binding("IsLoading"));
            LoadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading"));
            LoadingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));

            // Both SelectedItem and Text are two-way. Picking a suggestion sets SelectedBoardGame,
            // and a typed name that matches no suggestion still reaches BoardGameName.
            BoardGameNamePicker.SetBinding(SfAutoComplete.DataSourceProperty, new Binding("SupportingData.BoardGames"));
            BoardGameNamePicker.SetBinding(SfAutoComplete.SelectedItemProperty, new Binding("Item.SelectedBoardGame", BindingMode.TwoWay));
            BoardGameNamePicker.SetBinding(SfAutoComplete.TextProperty, new Binding("Item.BoardGameName", BindingMode.TwoWay));

            // The numeric keyboard only shapes input; the binding converts between the entry's
            // string text and Item.NumberOfPlays.
            NumberOfPlaysEntry.SetBinding(Entry.TextProperty, new Binding("Item.NumberOfPlays", BindingMode.TwoWay));

            LocationNamePicker.SetBinding(SfAutoComplete.DataSourceProperty, new Binding("SupportingData.Locations"));
            LocationNamePicker.SetBinding(SfAutoComplete.SelectedItemProperty, new Binding("Item.SelectedLocation", BindingMode.TwoWay));
            LocationNamePicker.SetBinding(SfAutoComplete.TextProperty, new Binding("Item.LocationName", BindingMode.TwoWay));

            HasFinishedCheckBox.SetBinding(SfCheckBox.IsCheckedProperty, new Binding("Item.HasFinished", BindingMode.TwoWay));

            MinutesPlayedEntry.SetBinding(Entry.TextProperty, new Binding("Item.MinutesPlayed", BindingMode.TwoWay));

            // Date and time go to two separate Item properties, not one combined value.
            PlayedOnDatePicker.SetBinding(DatePicker.DateProperty, new Binding("Item.PlayedOnDate"));
            PlayedOnTimePicker.SetBinding(TimePicker.TimeProperty, new Binding("Item.PlayedOnTime"));

            NotesEditor.SetBinding(Editor.TextProperty, new Binding("Item.Notes"));

            // Lists the session's players, and AddPlayerCommand below adds to them.
            PlaySessionPlayerCollection.SetBinding(ListView.ItemsSourceProperty, new Binding("Item.PlaySessionPlayers"));

            AddPlayerButton.SetBinding(Button.CommandProperty, new Binding("AddPlayerCommand"));

            // The order of the children is the on-screen order, top to bottom.
            var form = new StackLayout
            {
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { CloseButton, SaveButton } },
                    LoadingIndicator,
                    BoardGameNamePicker,
                    NumberOfPlaysEntry,
                    LocationNamePicker,
                    HasFinishedCheckBox,
                    MinutesPlayedEntry,
                    PlayedOnDatePicker,
                    PlayedOnTimePicker,
                    NotesEditor,
                    PlaySessionPlayerCollection,
                    AddPlayerButton
                }
            };

            // FillAndExpand lets the scroll view take the remaining vertical space, so a long form
            // scrolls instead of being cut off.
            var formScroll = new ScrollView { Content = form, VerticalOptions = LayoutOptions.FillAndExpand };

            // If the XAML content is a layout, the form goes in at index 0, ahead of its existing
            // children. Otherwise the scroll view replaces the content outright.
            if (Content is Layout<View> rootLayout)
            {
                rootLayout.Children.Insert(0, formScroll);
            }
            else
            {
                Content = formScroll;
            }
        }
    }
}
