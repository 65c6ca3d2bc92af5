/*
 * Prism event type whose subscribers receive a Person instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class PersonSavedEvent : PubSubEvent<Person>
    {
    }
}
