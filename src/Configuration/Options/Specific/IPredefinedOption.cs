/*
 * Value option whose value is picked from a collection of named, predefined choices exposed as
 * AvailableValues.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public interface IPredefinedOption<T> : IValueOption<PredefinedValue<T>>
    {
        [NotNull] PredefinedObservableCollection<T> AvailableValues { get; }
    }
}
