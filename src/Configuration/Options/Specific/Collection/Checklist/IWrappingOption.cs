/*
 * An option that stands in for another configuration part, exposed as a non-null Target.
 */
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public interface IWrappingOption : IOption
    {
        [NotNull]
        IConfigurationPart Target { get; }
    }
}
