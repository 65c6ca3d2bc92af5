/*
 * Prism event type whose subscribers receive a Location instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class LocationSavedEvent : PubSubEvent<Location>
    {
    }
}
