/*
 * Builds the board game detail page's whole visual tree in code and binds each control to a
 * property path on the page's BindingContext, so the page holds no game data itself.
 * InitializeComponent assembles an action-button row, an image carousel with overlaid navigation
 * and a dot indicator, a vertical list of game details, a floating action button and an ad area.
 * Two static helpers keep it short: one makes a label bound to a path, the other hides a view
 * while its bound value is null. References to several built controls (imageView, indicatorView,
 * scrollView, fab, AdContent) are kept in members assigned here.
 */
using Refractored.FabControl;
using Dradavex.MyBoardGameCollection.Enums;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoardGameDetailPage : BaseContentPage
	{
		public BoardGameDetailPage ()
		{
			// Bindings resolve against whatever BindingContext is assigned later, so construction
			// needs no data.
			InitializeComponent ();
		}

		private void InitializeComponent ()
		{
			parentPage = this;
			this.SetBinding (TitleProperty, "PageTitle");

			var actionButtons = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.End };
			// Hiding the StackLayout hides all three buttons together when ShowActionButtons is
			// false.
			actionButtons.SetBinding (IsVisibleProperty, "ShowActionButtons");

			var closeButton = new Button { Text = "Close" };
			closeButton.SetBinding (Button.CommandProperty, "CloseCommand");
			actionButtons.Children.Add (closeButton);

			var addThenEditButton = new Button { Text = "Add and edit" };
			addThenEditButton.SetBinding (Button.CommandProperty, "AddThenEditCommand");
			actionButtons.Children.Add (addThenEditButton);

			var addButton = new Button { Text = "Add" };
			addButton.SetBinding (Button.CommandProperty, "AddCommand");
			actionButtons.Children.Add (addButton);

			var loadingIndicator = new ActivityIndicator ();
			loadingIndicator.SetBinding (ActivityIndicator.IsRunningProperty, "IsLoading");
			// Both spinning and visibility follow IsLoading, so the indicator takes no space while
			// idle.
			loadingIndicator.SetBinding (IsVisibleProperty, "IsLoading");

			imageView = new CarouselView { HeightRequest = 250 };
			imageView.SetBinding (ItemsView.ItemsSourceProperty, "Item.MediaImages");
			// The previous/next commands and swiping meet in CurrentImageIndex, which selects the
			// shown image.
			imageView.SetBinding (CarouselView.PositionProperty, "CurrentImageIndex");

			indicatorView = new IndicatorView { HorizontalOptions = LayoutOptions.Center };
			// Linking the indicator makes its dots track the carousel, although the indicator is
			// placed below the image grid in detailStack.
			imageView.IndicatorView = indicatorView;

			var previousImageButton = new Button { Text = "<", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Center };
			previousImageButton.SetBinding (Button.CommandProperty, "PreviousImageCommand");
			previousImageButton.SetBinding (IsVisibleProperty, "ShowPreviousImageButton");

			var nextImageButton = new Button { Text = ">", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
			nextImageButton.SetBinding (Button.CommandProperty, "NextImageCommand");
			nextImageButton.SetBinding (IsVisibleProperty, "ShowNextImageButton");

			var imageLoadingIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
			// Unlike the top indicator, this one binds only IsRunning, so it stays in the layout
			// and just stops spinning.
			imageLoadingIndicator.SetBinding (ActivityIndicator.IsRunningProperty, "IsLoading");

			// With no row or column definitions, all children share one cell and later children
			// draw on top, so the buttons and spinner overlay the carousel.
			var imageArea = new Grid ();
			imageArea.Children.Add (imageView);
			imageArea.Children.Add (previousImageButton);
			imageArea.Children.Add (nextImageButton);
			imageArea.Children.Add (imageLoadingIndicator);

			var digitalLabel = new Label { Text = "Digital" };
			digitalLabel.SetBinding (IsVisibleProperty, "Item.IsDigital");

			var nameLabel = CreateTextLabel ("Item.Name");
			nameLabel.FontAttributes = FontAttributes.Bold;
			nameLabel.FontSize = Device.GetNamedSize (NamedSize.Large, typeof (Label));

			var editionLabel = CreateTextLabel ("Item.Edition");

			var yearLabel = CreateTextLabel ("Item.Year");
			HideWhenNull (yearLabel, "Item.Year");

			var languageLabel = CreateTextLabel ("Item.LanguageText");
			HideWhenNull (languageLabel, "Item.LanguageText");

			var alternativeNames = new StackLayout ();
			// The trigger tests only for null: an empty list leaves the layout visible but with no
			// rows.
			HideWhenNull (alternativeNames, "Item.AlternativeNames");
			var alternativeNamesTap = new TapGestureRecognizer ();
			alternativeNamesTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowPopupAlternativeNamesCommand");
			alternativeNames.GestureRecognizers.Add (alternativeNamesTap);
			// Each item gets a label bound to "." (the item itself), so names are shown as their
			// text form.
			BindableLayout.SetItemTemplate (alternativeNames, new DataTemplate (() =>
			{
				var alternativeNameLabel = new Label ();
				alternativeNameLabel.SetBinding (Label.TextProperty, ".");
				return alternativeNameLabel;
			}));
			alternativeNames.SetBinding (BindableLayout.ItemsSourceProperty, "Item.AlternativeNames");

			var parentGameLabel = new Label { TextDecorations = TextDecorations.Underline };
			HideWhenNull (parentGameLabel, "Item.ParentGameName");
			var parentGameTap = new TapGestureRecognizer ();
			parentGameTap.SetBinding (TapGestureRecognizer.CommandProperty, "ParentGameClickedCommand");
			parentGameLabel.GestureRecognizers.Add (parentGameTap);
			parentGameLabel.SetBinding (Label.TextProperty, "Item.ParentGameName");

			var numberOfPlayersLabel = CreateTextLabel ("Item.NumberOfPlayers");
			var durationLabel = CreateTextLabel ("Item.Duration");
			var ageMinLabel = CreateTextLabel ("Item.AgeMin");
			var complexityLabel = CreateTextLabel ("Item.ComplexityText");

			var detailStack = new StackLayout ();
			detailStack.Children.Add (actionButtons);
			detailStack.Children.Add (loadingIndicator);
			detailStack.Children.Add (imageArea);
			detailStack.Children.Add (indicatorView);
			detailStack.Children.Add (digitalLabel);
			detailStack.Children.Add (nameLabel);
			detailStack.Children.Add (editionLabel);
			detailStack.Children.Add (yearLabel);
			detailStack.Children.Add (languageLabel);
			detailStack.Children.Add (alternativeNames);
			detailStack.Children.Add (parentGameLabel);
			detailStack.Children.Add (numberOfPlayersLabel);
			detailStack.Children.Add (durationLabel);
			detailStack.Children.Add (ageMinLabel);
			detailStack.Children.Add (complexityLabel);

			scrollView = new ScrollView { Content = detailStack };

			fab = new FloatingActionButtonView
			{
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.End,
				Margin = new Thickness (16)
			};

			AdContent = new StackLayout ();

			// The star row takes the remaining height for the scrolling content, and the auto row
			// is only as tall as AdContent.
			var pageGrid = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			pageGrid.Children.Add (scrollView, 0, 0);
			// Sharing cell 0,0 and being added after the scroll view puts the button above the
			// content, pinned bottom-right with a 16-unit margin.
			pageGrid.Children.Add (fab, 0, 0);
			pageGrid.Children.Add (AdContent, 0, 1);

			Content = pageGrid;
		}

		/// <summary>
		/// The label's Text follows the given path on the BindingContext.
		/// </summary>
		private static Label CreateTextLabel (string path)
		{
			var label = new Label ();
			label.SetBinding (Label.TextProperty, path);
			return label;
		}

		/// <summary>
		/// The DataTrigger targets the view's runtime type and sets IsVisible to false while the
		/// bound value equals null. When the value becomes non-null the trigger lets go and
		/// IsVisible returns to its prior value. For example, a null Item.Year hides yearLabel, and
		/// a non-null year shows it again.
		/// </summary>
		private static void HideWhenNull (View view, string path)
		{
			var trigger = new DataTrigger (view.GetType ())
			{
				Binding = new Binding (path),
				Value = null
			};
			trigger.Setters.Add (new Setter { Property = IsVisibleProperty, Value = false });
			view.Triggers.Add (trigger);
		}
	}
}
