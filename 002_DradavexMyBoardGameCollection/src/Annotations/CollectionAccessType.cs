/*
 * Combinable bit flags describing how a collection is accessed.
 */
using System;

namespace Dradavex.MyBoardGameCollection.Annotations
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// UpdatedContent equals 6, so it also sets the ModifyExistingContent bit.
        /// </summary>
        UpdatedContent = ModifyExistingContent | 4
    }
}
