/*
 * List row model carrying an Id as a plain auto-property that raises no change notification.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.Base.Objects
{
    public class ForListModel : ModelBase
    {
        public string Id { get; set; }
    }
}
