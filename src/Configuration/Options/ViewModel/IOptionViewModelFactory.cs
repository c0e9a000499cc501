/*
 * Creates a view model for a given configuration part and, by its annotation, never returns null.
 */
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public interface IOptionViewModelFactory
    {
        [NotNull]
        IOptionViewModel Produce([NotNull] IConfigurationPart part);
    }
}
