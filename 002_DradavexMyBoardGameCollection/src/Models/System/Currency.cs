/*
 * System currency record holding a code and a text, with no explicit table name.
 */
using Dradavex.MyBoardGameCollection.Models.Base;

namespace Dradavex.MyBoardGameCollection.Models.System
{
    public class Currency : SystemEntity
    {
        public string Code { get; set; }

        public string Text { get; set; }
    }
}
