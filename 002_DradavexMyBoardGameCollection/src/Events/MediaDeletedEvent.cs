/*
 * Prism event type delivering a plain string payload to its subscribers.
 */
using Prism.Events;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class MediaDeletedEvent : PubSubEvent<string>
    {
    }
}
