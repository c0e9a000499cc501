/*
 * Maps a GUID to a configuration part and returns null when none matches.
 */
using System;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public interface IOptionResolver
    {
        [CanBeNull]
        IConfigurationPart Resolve(Guid guid);
    }
}
