/*
 * Flag values describing how code reads or changes a collection.
 */
using System;
using JetBrains.Annotations;


namespace Cyravex.SelectionEngine.Core
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,

        Read = 1,

        ModifyExistingContent = 2,

        /// <summary>
        /// Equals 6, so it also carries the ModifyExistingContent bit.
        /// </summary>
        UpdatedContent = 4 | ModifyExistingContent
    }
}
