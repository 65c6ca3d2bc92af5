/*
 * Pairs a result item with an optional error message. Success means the message is null or empty.
 */
namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class DbResult<T>
    {
        public T Item { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsSucces { get { return string.IsNullOrEmpty(ErrorMessage); } }

        public DbResult(T item)
        {
            Item = item;
        }
    }
}
