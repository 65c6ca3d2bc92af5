/*
 * Login outcome with a success flag and an error message, which are set independently.
 */
namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class LoginResult
    {
        public bool Succeeded { get; set; }
        public string ErrorMessage { get; set; }
    }
}
