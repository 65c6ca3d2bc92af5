/*
 * Prism event type delivering a MediaForDetail view-model object to subscribers.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.ViewModels.BoardGameDetail;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class MainImageUpdatedEvent : PubSubEvent<MediaForDetail>
    {
    }
}
