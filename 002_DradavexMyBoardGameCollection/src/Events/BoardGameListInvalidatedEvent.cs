/*
 * Prism pub/sub event with no payload, so subscribers receive only the signal.
 */
using Prism.Events;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class BoardGameListInvalidatedEvent : PubSubEvent
    {

    }
}
