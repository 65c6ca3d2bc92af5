/*
 * Prism pub/sub event whose payload is a single string value.
 */
using Prism.Events;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class CollectionDeletedEvent : PubSubEvent<string>
    {

    }
}
