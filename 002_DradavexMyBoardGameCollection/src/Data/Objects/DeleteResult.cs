/*
 * Delete outcome that counts as successful whenever ErrorMessage is null or empty.
 */
namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class DeleteResult
    {
        public string ErrorMessage { get; set; }
        public bool IsSuccess { get { return string.IsNullOrEmpty(ErrorMessage); } }
    }
}
