/*
 * Prism event type whose subscribers receive a PlaySession instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class PlaySessionSavedEvent : PubSubEvent<PlaySession>
    {
    }
}
