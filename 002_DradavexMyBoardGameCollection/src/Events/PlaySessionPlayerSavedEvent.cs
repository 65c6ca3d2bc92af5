/*
 * Prism event type whose subscribers receive a PlaySessionPlayer instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class PlaySessionPlayerSavedEvent : PubSubEvent<PlaySessionPlayer>
    {
    }
}
