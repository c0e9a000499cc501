/*
 * Two flag sets for marking code as used implicitly: what the mark covers, and how that code is
 * used.
 */
using System;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Declared before Itself but equal to it, value 1.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
        WithInheritors = 4
    }
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines bits 1, 2 and 4, giving 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
