/*
 * Combinable flags choosing whether implicit use covers an item, its members, or both.
 */
using System;

namespace Dradavex.MyBoardGameCollection.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers equals 3, and Default equals Itself, which is 1.
        /// </summary>
        WithMembers = Itself | Members
    }
}
