/*
 * Payload-free Prism event, so subscribers get only a notification, no data.
 */
using Prism.Events;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class SyncCollectionChangesEvent : PubSubEvent
    {
    }
}
