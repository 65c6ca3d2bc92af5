/*
 * Shows one board game search result in a Grid cell and keeps it in step with the bound item. When
 * the binding context changes, the cell detaches from the old item, attaches to the new one and
 * repaints. Any later property change on that item repaints the whole cell.
 */
using System;
using System.ComponentModel;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGamesSearch;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchBoardGameViewCell : Grid
    {
        private BoardGameForSearch _boundItem;

        public SearchBoardGameViewCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Detaching first stops the previous item from repainting a cell that now shows
            // another item.
            if (_boundItem != null)
            {
                _boundItem.PropertyChanged -= Item_PropertyChanged;
            }
            _boundItem = BindingContext as BoardGameForSearch;

            if (BindingContext != null)
            {
                UpdateView((BoardGameForSearch)BindingContext);
            }
        }

        private void UpdateView(BoardGameForSearch item)
        {
            Helper.LogDebug("SearchResult: " + item?.Name);
            // Removing before adding keeps a single subscription when UpdateView runs again for
            // the same item.
            item.PropertyChanged -= Item_PropertyChanged;
            item.PropertyChanged += Item_PropertyChanged;

            if (item.BackgroundColor.HasValue)
            {
                Container.BackgroundColor = item.BackgroundColor.Value;
            }
            else
            {
                Container.BackgroundColor = Color.Default;
            }

            // A null or empty URL clears the image instead of building a Uri.
            ImageUrl.Source = string.IsNullOrEmpty(item.ImageUrl) ? null : ImageSource.FromUri(new Uri(item.ImageUrl));
            NameLabel.Text = item.Name;
            YearLabel.Text = item.Year;

            // The score goes into the first span of the label's formatted text, and the label is
            // hidden when there is no score.
            if (!string.IsNullOrEmpty(item.Score))
            {
                ScoreLabel.IsVisible = true;
                ScoreLabel.FormattedText.Spans[0].Text = item.Score;
                return;
            }

            ScoreLabel.IsVisible = false;
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every field is redrawn, whichever property e names.
            UpdateView((BoardGameForSearch)sender);
        }
    }
}
