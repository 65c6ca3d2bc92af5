/*
 * Prism event type whose subscribers receive a Tag instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class TagSavedEvent : PubSubEvent<Tag>
    {
    }
}
