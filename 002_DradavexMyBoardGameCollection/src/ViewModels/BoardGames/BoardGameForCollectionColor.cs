/*
 * Plain holder of a game's name, non-nullable background color, year as an int and cloud id;
 * setting these raises no change notices.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGames
{
    public class BoardGameForCollectionColor : ModelBase
    {
        public string Name { get; set; }

        public Color BackgroundColor { get; set; }

        public int PublishedYear { get; set; }

        public string CloudId { get; set; }
    }
}
