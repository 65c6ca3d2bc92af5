/*
 * Carries a value and an optional error message; success means ErrorMessage is null or empty.
 */
namespace Dradavex.MyBoardGameCollection.Objects
{
    public class Result<T>
    {
        public T ReturnValue { get; set; }
        public string ErrorMessage { get; set; }

        public bool IsSuccess => string.IsNullOrEmpty(ErrorMessage);
    }
}
