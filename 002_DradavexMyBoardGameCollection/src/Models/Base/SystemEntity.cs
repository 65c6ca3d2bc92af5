namespace Dradavex.MyBoardGameCollection.Models.Base
{
    /// <summary>
    /// Shared reference data not owned by a user.
    /// </summary>
    public class SystemEntity : SaveableEntity
    {
        //No extra properties.
    }
}
