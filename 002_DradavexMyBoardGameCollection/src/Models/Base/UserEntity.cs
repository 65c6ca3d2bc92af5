/*
 * Adds the owning UserId to saveable entities.
 */
namespace Dradavex.MyBoardGameCollection.Models.Base
{
    public class UserEntity : SaveableEntity
    {
        public string UserId { get; set; }
    }
}
