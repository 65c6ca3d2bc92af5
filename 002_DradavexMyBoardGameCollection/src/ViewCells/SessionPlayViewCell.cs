using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewCells
{
    /// <summary>
    /// Row of the play session list: game and number of plays, minutes, players and location.
    /// </summary>
    public class SessionPlayViewCell : Grid
    {
        private readonly Label _title = new Label();
        private readonly Label _minutes = new Label { HorizontalOptions = LayoutOptions.End };
        private readonly Label _players = new Label();
        private readonly Label _location = new Label { HorizontalOptions = LayoutOptions.End };

        public SessionPlayViewCell()
        {
            Padding = new Thickness(12, 6);
            RowSpacing = 2;
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _title.SetDynamicResource(StyleProperty, "list-item-primary");
            _minutes.SetDynamicResource(StyleProperty, "list-item-secondary");
            _players.SetDynamicResource(StyleProperty, "list-item-secondary");
            _location.SetDynamicResource(StyleProperty, "list-item-secondary");
            Children.Add(_title, 0, 0);
            Children.Add(_minutes, 1, 0);
            Children.Add(_players, 0, 1);
            Children.Add(_location, 1, 1);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is PlaySessionForList item)
            {
                // The list view model calls UpdateView after it changed the row in place. The cell
                // last bound to the item owns the hook, and redraws only while it shows that item.
                item.UpdateView = () => Device.BeginInvokeOnMainThread(() =>
                {
                    if (BindingContext == item)
                        UpdateView(item);
                });
                UpdateView(item);
            }
        }

        private void UpdateView(PlaySessionForList item)
        {
            _title.Text = item.NumberOfPlays > 1 ? $"{item.BoardGameTitle} ({item.NumberOfPlays}x)" : item.BoardGameTitle;
            _minutes.Text = item.MinutesPlayed > 0 ? $"{item.MinutesPlayed} {Helper.GetTranslationText("Minutes").ToLowerInvariant()}" : null;
            _players.Text = item.PlayersAsString;
            _location.Text = item.PlayedAtAsString;
        }
    }
}
