/*
 * Prism pub/sub event whose payload is a BoardGame from the user models.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class BoardGameSavedEvent : PubSubEvent<BoardGame>
    {

    }
}
