/*
 * Reports the outcome of an add, which counts as a success whenever ErrorMessage is null or empty.
 */
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class AddResult
    {
        public string ErrorMessage { get; set; }

        public bool IsSucces => string.IsNullOrEmpty(ErrorMessage);

        public int AddedCount { get; set; }

        public string AddedItemId { get; set; }
    }
}
