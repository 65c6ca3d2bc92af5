/*
 * Four premium actions, numbered zero to three in declaration order.
 */
namespace Dradavex.MyBoardGameCollection.Objects.Enumerations
{
    public enum PremiumActions
    {
        ImageSearch,
        FastJump,
        TrackingViewMoreThenTwo,
        SortList,
    }
}
