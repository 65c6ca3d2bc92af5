/*
 * Carries the outcome of saving a username: the saved name, a success flag and an error message.
 */
namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class SaveUsername
    {
        public string Username { get; set; }
        public string ErrorMessage { get; set; }
        public bool Success { get; set; }
    }
}
