/*
 * Describes one collection in a user profile: its id, name and board game count.
 */
namespace Dradavex.MyBoardGameCollection.CloudService.CleverGamer.Objects
{
    public class CollectionForProfile
    {
        public string CollectionId { get; set; }
        public string CollectionName { get; set; }
        public int BoardGameCount { get; set; }
    }
}
