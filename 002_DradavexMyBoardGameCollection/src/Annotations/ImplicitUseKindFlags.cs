/*
 * Combinable bit flags for the kinds of implicit use a member can have.
 */
using System;

namespace Dradavex.MyBoardGameCollection.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default equals 7: Access, Assign and fixed-signature instantiation, but not the
        /// no-fixed-signature flag, which is 8.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
