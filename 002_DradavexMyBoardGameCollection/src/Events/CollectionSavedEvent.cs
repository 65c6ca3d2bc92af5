/*
 * Prism pub/sub event whose payload is a Collection from the user models.
 */
using Prism.Events;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Events
{
    public class CollectionSavedEvent : PubSubEvent<Collection>
    {

    }
}
