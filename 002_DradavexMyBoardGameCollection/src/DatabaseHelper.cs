/*
 * Declares a public class that has no members.
 */
using Dradavex.MyBoardGameCollection.Data;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection
{
    public class DatabaseHelper
    {
    }
}
