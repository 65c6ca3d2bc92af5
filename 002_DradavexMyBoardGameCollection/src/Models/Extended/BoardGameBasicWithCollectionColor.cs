/*
 * Not-mapped shape holding a game's name, year and cloud id, plus a collection color as hex.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Dradavex.MyBoardGameCollection.Models.Extended
{
    [NotMapped]
    public class BoardGameBasicWithCollectionColor
    {
        public string Name { get; set; }

        public string BackgroundColorAsHex { get; set; }

        public int PublishedYear { get; set; }

        public string CloudId { get; set; }
    }
}
