/*
 * An option holding child parts. By its annotations, Parts is never null and holds no nulls. It
 * also raises collection-changed events.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    public interface ICollectionOption : IOption, INotifyCollectionChanged
    {
        [NotNull, ItemNotNull]
        IEnumerable<IConfigurationPart> Parts { get; }
    }
}
