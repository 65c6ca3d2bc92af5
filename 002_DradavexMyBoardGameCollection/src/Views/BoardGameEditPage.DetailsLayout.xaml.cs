/*
 * Builds the details section of the board game edit page in code as a vertical stack of controls,
 * each bound by path to the page's binding context rather than to a set source. That context must
 * expose Item with the bound properties, the Complexities and Currencies lists, and the scan and
 * selection commands. CreateEntry and CreateSelectionRow cut down the repeated binding setup for
 * text fields and tappable summary rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;

namespace Dradavex.MyBoardGameCollection.Views
{
   public partial class     BoardGameEditPage
                       :    BaseContentPage
   {
      /// <summary>
      /// Controls appear on screen in the order they are listed in Children; the bindings resolve
      /// once the page's BindingContext is set.
      /// </summary>
      private View CreateDetailsLayout ()
      {
         var barcodeEntry = CreateEntry ("Item.Barcode");
         var scanBarcodeButton = new Button ();
         // A command-bound Button follows the command's CanExecute for its enabled state.
         scanBarcodeButton.SetBinding (Button.CommandProperty, "ScanBarcodeCommand");

         var isDigitalSwitch = new Switch ();
         isDigitalSwitch.SetBinding (Switch.IsToggledProperty, "Item.IsDigital");

         var complexityPicker = new Picker ();
         complexityPicker.SetBinding (Picker.ItemsSourceProperty, "Complexities");
         // SelectedItem is matched against the bound list, so Item.Complexity shows only if it
         // equals one of the Complexities entries.
         complexityPicker.SetBinding (Picker.SelectedItemProperty, "Item.Complexity");

         var purchasedOnPicker = new DatePicker ();
         purchasedOnPicker.SetBinding (DatePicker.DateProperty, "Item.PurchasedOn");

         var currencyPicker = new Picker ();
         currencyPicker.SetBinding (Picker.ItemsSourceProperty, "Currencies");
         currencyPicker.SetBinding (Picker.SelectedItemProperty, "Item.PurchasedPriceCurrency");

         // Numeric fields bind to string-typed AsString properties, so any conversion of typed
         // text happens in those properties.
         return new StackLayout
         {
            Children =
            {
               barcodeEntry,
               scanBarcodeButton,
               isDigitalSwitch,
               CreateEntry ("Item.MinPlayersAsString"),
               CreateEntry ("Item.MaxPlayersAsString"),
               CreateEntry ("Item.MinAgeAsString"),
               CreateEntry ("Item.MinPlaytimeAsString"),
               CreateEntry ("Item.MaxPlaytimeAsString"),
               CreateEntry ("Item.ScoreInPercentAsString"),
               complexityPicker,
               CreateEntry ("Item.WeightAsString"),
               purchasedOnPicker,
               CreateEntry ("Item.PurchasedPrice"),
               currencyPicker,
               CreateSelectionRow ("Item.CategoriesAsString", "SelectCategoriesCommand"),
               CreateSelectionRow ("Item.MechanicsAsString", "SelectMechanicsCommand"),
               CreateSelectionRow ("Item.TypesAsString", "SelectTypesCommand"),
               CreateSelectionRow ("Item.TagsAsString", "SelectTagsCommand")
            }
         };
      }

      /// <summary>
      /// Entry.Text binds two-way by default, so typed text is written back to the bound path.
      /// </summary>
      private static Entry CreateEntry (string path)
      {
         var entry = new Entry ();
         entry.SetBinding (Entry.TextProperty, path);
         return entry;
      }

      /// <summary>
      /// The label only shows the summary text; tapping it runs the bound command, which is where
      /// the selection is made.
      /// </summary>
      private static View CreateSelectionRow (string textPath, string commandPath)
      {
         var label = new Label ();
         label.SetBinding (Label.TextProperty, textPath);

         var tapGesture = new TapGestureRecognizer ();
         tapGesture.SetBinding (TapGestureRecognizer.CommandProperty, commandPath);
         label.GestureRecognizers.Add (tapGesture);

         return label;
      }
   }
}
