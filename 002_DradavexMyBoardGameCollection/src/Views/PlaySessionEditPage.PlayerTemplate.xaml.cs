/*
 * Builds the editing row for one player of a play session in code: a four-row grid with header
 * labels over inputs for player, color, notes, score and win flag. The player and color suggestion
 * lists are bound through parentPage's BindingContext. Every entered value binds two-way to the
 * grid's own BindingContext, which is inherited from wherever the view is placed. Styles, sizes
 * and colors are looked up by key through FindResource, and the header texts go through Translate.
 */
using Syncfusion.SfAutoComplete.XForms;
using Dradavex.MyBoardGameCollection.Controls;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionObjects;
using Dradavex.MyBoardGameCollection.Views.Base;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Views
{
	public partial class PlaySessionEditPage : EditContentPage 
	{
		private View CreatePlayerView()
		{
			// Rows alternate header and input: rows 0 and 1 hold player and color, rows 2 and 3
			// hold notes, score and win. The first column is twice as wide as each of the others;
			// for example, 400 units minus 16 of spacing gives 192, 96 and 96.
			var grid = new Grid
			{
				RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto"),
				ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("2*,*,*"),
				ColumnSpacing = 8d,
				RowSpacing = 0d,
				Margin = new Thickness(0d, 6d, 0d, 6d)
			};

			var playerGlyph = new Glyph
			{
				GlyphColor = (Color)FindResource("TextPrimaryColor"),
				GlyphSize = (double)FindResource("FontSizeMicro"),
				HorizontalOptions = LayoutOptions.Start
			};
			// The glyph name is set through its bindable property rather than an initializer.
			playerGlyph.SetValue(Glyph.GlyphNameProperty, "\uF643");
			Grid.SetRow(playerGlyph, 0);
			Grid.SetColumn(playerGlyph, 0);
			grid.Children.Add(playerGlyph);

			// The label shares cell (0,0) with the glyph, and its left margin of 14 moves the text
			// clear of the start-aligned glyph.
			var playerLabel = new Label
			{
				Style = (Style)FindResource("text-header"),
				Text = Translate("Player"),
				Margin = new Thickness(14d, 0d, 0d, 0d)
			};
			Grid.SetRow(playerLabel, 0);
			Grid.SetColumn(playerLabel, 0);
			grid.Children.Add(playerLabel);

			var playerAutoComplete = new SfAutoComplete
			{
				Style = (Style)FindResource("edit-autocomplete"),
				DisplayMemberPath = "Name",
				TextSize = (double)FindResource("FontSizeSmall"),
				SuggestionBoxPlacement = GetSuggestionBoxPlacement()
			};
			// Only this binding uses parentPage as source, so the suggestions come from the page's
			// supporting data and not from the player object.
			playerAutoComplete.SetBinding(SfAutoComplete.DataSourceProperty, new Binding("BindingContext.SupportingData.Persons", BindingMode.OneWay, source: parentPage));
			// The chosen person object goes to SelectedPlayer, while the typed text goes
			// separately to SelectedPlayerName, so a name not in the list is still kept.
			playerAutoComplete.SetBinding(SfAutoComplete.SelectedItemProperty, new Binding("SelectedPlayer", BindingMode.TwoWay));
			playerAutoComplete.SetBinding(SfAutoComplete.TextProperty, new Binding("SelectedPlayerName", BindingMode.TwoWay));
			Grid.SetRow(playerAutoComplete, 1);
			Grid.SetColumn(playerAutoComplete, 0);
			grid.Children.Add(playerAutoComplete);

			var colorLabel = new Label
			{
				Style = (Style)FindResource("text-header"),
				Text = Translate("Color"),
				Margin = new Thickness(0d)
			};
			Grid.SetRow(colorLabel, 0);
			Grid.SetColumn(colorLabel, 1);
			Grid.SetColumnSpan(colorLabel, 2);
			grid.Children.Add(colorLabel);

			var colorAutoComplete = new SfAutoComplete
			{
				Style = (Style)FindResource("edit-autocomplete"),
				TextSize = (double)FindResource("FontSizeSmall"),
				SuggestionBoxPlacement = GetSuggestionBoxPlacement()
			};
			// The colors feed AutoCompleteSource, and only the text is bound back, so ColorName
			// holds whatever text the field shows.
			colorAutoComplete.SetBinding(SfAutoComplete.AutoCompleteSourceProperty, new Binding("BindingContext.SupportingData.Colors", BindingMode.OneWay, source: parentPage));
			colorAutoComplete.SetBinding(SfAutoComplete.TextProperty, new Binding("ColorName", BindingMode.TwoWay));
			Grid.SetRow(colorAutoComplete, 1);
			Grid.SetColumn(colorAutoComplete, 1);
			Grid.SetColumnSpan(colorAutoComplete, 2);
			grid.Children.Add(colorAutoComplete);

			var notesLabel = new Label
			{
				Style = (Style)FindResource("text-header"),
				Text = Translate("Notes"),
				Margin = new Thickness(0d)
			};
			Grid.SetRow(notesLabel, 2);
			Grid.SetColumn(notesLabel, 0);
			grid.Children.Add(notesLabel);

			var notesEntry = new Entry
			{
				Style = (Style)FindResource("edit-entry"),
				FontSize = (double)FindResource("FontSizeSmall")
			};
			notesEntry.SetBinding(Entry.TextProperty, new Binding("Notes", BindingMode.TwoWay));
			Grid.SetRow(notesEntry, 3);
			Grid.SetColumn(notesEntry, 0);
			grid.Children.Add(notesEntry);

			var scoreLabel = new Label
			{
				Style = (Style)FindResource("text-header"),
				Text = Translate("Score"),
				Padding = new Thickness(0d, 0d, 24d, 0d),
				Margin = new Thickness(0d)
			};
			Grid.SetRow(scoreLabel, 2);
			Grid.SetColumn(scoreLabel, 1);
			grid.Children.Add(scoreLabel);

			var scoreEntry = new Entry
			{
				Style = (Style)FindResource("edit-entry"),
				FontSize = (double)FindResource("FontSizeSmall")
			};
			// Entry.Text is a string, so any conversion to the Score property's type is left to
			// the binding.
			scoreEntry.SetBinding(Entry.TextProperty, new Binding("Score", BindingMode.TwoWay));
			Grid.SetRow(scoreEntry, 3);
			Grid.SetColumn(scoreEntry, 1);
			grid.Children.Add(scoreEntry);

			var hasWonLabel = new Label
			{
				Style = (Style)FindResource("text-header"),
				Text = Translate("HasWon"),
				Margin = new Thickness(0d)
			};
			Grid.SetRow(hasWonLabel, 2);
			Grid.SetColumn(hasWonLabel, 2);
			grid.Children.Add(hasWonLabel);

			var hasWonCheckBox = new CheckBox
			{
				Style = (Style)FindResource("edit-checkbox")
			};
			hasWonCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("HasWon", BindingMode.TwoWay));
			Grid.SetRow(hasWonCheckBox, 3);
			Grid.SetColumn(hasWonCheckBox, 2);
			grid.Children.Add(hasWonCheckBox);

			return grid;
		}

		private static SuggestionBoxPlacement GetSuggestionBoxPlacement()
		{
			// iOS opens suggestions above the field; every other platform uses the enum's default
			// value.
			return Device.RuntimePlatform == Device.iOS ? SuggestionBoxPlacement.Top : default(SuggestionBoxPlacement);
		}

		private static string Translate(string text)
		{
			// Uses the markup extension from code with no service provider, and casts its result
			// to string.
			return (string)new TranslateUpperExtension { Text = text }.ProvideValue(null);
		}

		private object FindResource(string key)
		{
			// The page's own dictionary is checked first, so a key defined there overrides the
			// application-wide entry; the callers' casts assume the value has the expected type.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;

			return Application.Current.Resources[key];
		}
	}
}
