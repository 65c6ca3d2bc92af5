/*
 * Adds a CloudId integer to the system-entity base.
 */
namespace Dradavex.MyBoardGameCollection.Models.Base
{
    public class CloudSystemEntity : SystemEntity
    {
        public int CloudId { get; set; }
    }
}
