/*
 * Link kinds with fixed codes: tag 11, category 21, mechanic 22, type 23.
 */
namespace Dradavex.MyBoardGameCollection.Models.Enumerations
{
    public enum LinkTypes
    {
        Tag = 11,
        Category = 21,
        Mechanic = 22,
        Type = 23
    }
}
