/*
 * Plain Id and display-text pair for a selectable item; it has no base type.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.MultiSelect
{
    public class SelectItemForList
    {
        public string Id { get; set; }

        public string Text { get; set; }
    }
}
