/*
 * Builds the whole edit page in code rather than XAML, linking every control to the page's
 * BindingContext through binding path strings and command names. No view model type is referenced,
 * so each path is resolved only at runtime, and a misspelled or missing property simply leaves the
 * control unbound. The root is a vertical stack with three regions: the action buttons and loading
 * feedback fixed at the top, a scrollable form filling the middle, and AdContent at the bottom.
 * Calling it assigns Content and AdContent, replacing whatever the page showed before.
 */
using Dradavex.MyBoardGameCollection.Views.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameEditPage : BaseContentPage
    {
        /// <summary>
        /// Creates each control, attaches its bindings, then assembles the tree; the controls are
        /// locals, so the rest of the page reaches them only through the tree or the bindings.
        /// </summary>
        private void InitializeLayout()
        {
            // TwoWay here means a change to the page's Title is also pushed back to PageTitle, not
            // only the other way round.
            SetBinding(TitleProperty, new Binding("PageTitle", BindingMode.TwoWay));

            var closeButton = new Button { Text = "Close" };
            // Both action buttons bind visibility to the same ShowActionButtons flag, so they
            // always appear and disappear together.
            closeButton.SetBinding(IsVisibleProperty, "ShowActionButtons");
            closeButton.SetBinding(Button.CommandProperty, "CloseCommand");

            // The button is labelled Save but executes AddCommand.
            var addButton = new Button { Text = "Save" };
            addButton.SetBinding(IsVisibleProperty, "ShowActionButtons");
            addButton.SetBinding(Button.CommandProperty, "AddCommand");

            var actionButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { closeButton, addButton }
            };

            var loadingIndicator = new ActivityIndicator();
            // IsLoading drives both the spinner animation and its visibility, so an idle spinner
            // takes no space; the label below follows the same flag.
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loadingIndicator.SetBinding(IsVisibleProperty, "IsLoading");

            var loadingLabel = new Label { Text = "Loading..." };
            loadingLabel.SetBinding(IsVisibleProperty, "IsLoading");

            var collectionPicker = new Picker { Title = "Collection" };
            collectionPicker.SetBinding(Picker.ItemsSourceProperty, "Collections");
            collectionPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedCollection", BindingMode.TwoWay));

            var thumbImage = new Image { HeightRequest = 100 };
            var thumbTap = new TapGestureRecognizer();
            // Tapping the thumbnail runs the same command as the Select thumbnail button, giving
            // two ways to pick it.
            thumbTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectImageThumbCommand");
            thumbImage.GestureRecognizers.Add(thumbTap);
            // Paths starting with Item. go through the context's Item property; if Item is null
            // the image shows nothing and nothing is written back.
            thumbImage.SetBinding(Image.SourceProperty, "Item.ImageUrlThumb");

            var selectThumbButton = new Button { Text = "Select thumbnail" };
            selectThumbButton.SetBinding(Button.CommandProperty, "SelectImageThumbCommand");

            var copyThumbToRegularButton = new Button { Text = "Use thumbnail as image" };
            copyThumbToRegularButton.SetBinding(Button.CommandProperty, "CopyThumbToRegularCommand");

            var copyRegularToThumbButton = new Button { Text = "Use image as thumbnail" };
            copyRegularToThumbButton.SetBinding(Button.CommandProperty, "CopyRegularToThumbCommand");

            var selectImageButton = new Button { Text = "Select image" };
            selectImageButton.SetBinding(Button.CommandProperty, "SelectImageCommand");

            var image = new Image { HeightRequest = 200 };
            image.SetBinding(Image.SourceProperty, "Item.ImageUrl");
            var imageTap = new TapGestureRecognizer();
            imageTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectImageCommand");
            image.GestureRecognizers.Add(imageTap);

            var nameEntry = new Entry { Placeholder = "Name" };
            nameEntry.SetBinding(Entry.TextProperty, new Binding("Item.Name", BindingMode.TwoWay));

            var nameToSortOnEntry = new Entry { Placeholder = "Name to sort on" };
            nameToSortOnEntry.SetBinding(Entry.TextProperty, new Binding("Item.NameToSortOn", BindingMode.TwoWay));

            var editionEntry = new Entry { Placeholder = "Edition" };
            editionEntry.SetBinding(Entry.TextProperty, new Binding("Item.Edition", BindingMode.TwoWay));

            // The numeric keyboard only changes the on-screen keyboard; the text still arrives as
            // a string in PublishedYearAsString, so any number parsing is left to that property.
            var publishedYearEntry = new Entry { Placeholder = "Published year", Keyboard = Keyboard.Numeric };
            publishedYearEntry.SetBinding(Entry.TextProperty, new Binding("Item.PublishedYearAsString", BindingMode.TwoWay));

            var parentGamePicker = new Picker { Title = "Parent game" };
            parentGamePicker.SetBinding(Picker.ItemsSourceProperty, "Games");
            parentGamePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedParentGame", BindingMode.TwoWay));

            var languagePicker = new Picker { Title = "Language" };
            languagePicker.SetBinding(Picker.ItemsSourceProperty, "Languages");
            languagePicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedLanguage", BindingMode.TwoWay));

            var languageDependencyPicker = new Picker { Title = "Language dependency" };
            languageDependencyPicker.SetBinding(Picker.ItemsSourceProperty, "LanguageDependencies");
            // Unlike the other pickers, whose selections pass through Selected* properties on the
            // context, this one writes straight to Item.LanguageDependency.
            languageDependencyPicker.SetBinding(Picker.SelectedItemProperty, new Binding("Item.LanguageDependency", BindingMode.TwoWay));

            var loanedByPicker = new Picker { Title = "Loaned by" };
            loanedByPicker.SetBinding(Picker.ItemsSourceProperty, "Persons");
            loanedByPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedLoanedBy", BindingMode.TwoWay));

            // Sits in one horizontal row with the loaned-by picker; any change it makes reaches
            // the picker only through the two-way SelectedLoanedBy binding.
            var clearLoanedByButton = new Button { Text = "Clear" };
            clearLoanedByButton.SetBinding(Button.CommandProperty, "ClearLoanedByCommand");

            var loanedOnPicker = new DatePicker();
            // DatePicker.Date is a non-nullable DateTime, so the picker always shows some date
            // even when no loan is recorded.
            loanedOnPicker.SetBinding(DatePicker.DateProperty, new Binding("Item.LoanedOn", BindingMode.TwoWay));

            // AdContent gets its empty stack before Content is built, so this same instance sits
            // in the root; anything later added to it appears below the form.
            AdContent = new StackLayout();

            Content = new StackLayout
            {
                Children =
                {
                    actionButtons,
                    loadingIndicator,
                    loadingLabel,
                    new ScrollView
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Content = new StackLayout
                        {
                            Children =
                            {
                                collectionPicker,
                                thumbImage,
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { selectThumbButton, copyThumbToRegularButton, copyRegularToThumbButton, selectImageButton }
                                },
                                image,
                                nameEntry,
                                nameToSortOnEntry,
                                editionEntry,
                                publishedYearEntry,
                                parentGamePicker,
                                languagePicker,
                                languageDependencyPicker,
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Children = { loanedByPicker, clearLoanedByButton }
                                },
                                loanedOnPicker
                            }
                        }
                    },
                    AdContent
                }
            };
        }
    }
}
