/*
 * Carries the outcome of an update. Success means that no error message was set.
 */
namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class UpdateResult
    {
        public string ErrorMessage { get; set; }
        public bool IsSucces { get { return string.IsNullOrEmpty(ErrorMessage); } }
        public int UpdatedCount { get; set; }
        public string UpdatedItemId { get; set; }
    }
}
