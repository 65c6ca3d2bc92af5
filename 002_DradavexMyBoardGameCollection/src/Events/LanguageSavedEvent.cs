/*
 * Prism event type whose subscribers receive a Language instance when published.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class LanguageSavedEvent : PubSubEvent<Language>
    {
    }
}
