/*
 * Row for a recommended game; CloudId is stored apart from the inherited Id, and Year is an int
 * rather than text.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base.Objects;

namespace Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail
{
        public class RecommendedForList : ForListModel
    {
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }
        public string CloudId { get; set; }
        public int Year { get; set; }
    }
}
