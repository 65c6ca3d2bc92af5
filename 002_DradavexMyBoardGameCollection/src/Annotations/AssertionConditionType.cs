/*
 * Lists four conditions, numbered zero to three, that an assertion checks.
 */
namespace Dradavex.MyBoardGameCollection.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }
}
