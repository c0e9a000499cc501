/*
 * Anything that exposes a Guid to tell instances apart.
 */
using System;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IIdentifiable
    {
        Guid Guid { get; }
    }
}
