/*
 * Prism event type whose subscribers receive a Media instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class MediaSavedEvent : PubSubEvent<Media>
    {
    }
}
