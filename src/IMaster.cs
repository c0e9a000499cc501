/*
 * Top-level entry point that exposes the page collection, applies changed option view models, and
 * converts view models to and from a string.
 */
using System.Collections.Generic;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using JetBrains.Annotations;
using Cyravex.SelectionEngine.Core.Pages;

namespace Cyravex.SelectionEngine.Core
{
    public interface IMaster
    {
        [NotNull] IPageCollection PageCollection { get; }
        void ApplyChangedViewModels([NotNull] [ItemNotNull] IEnumerable<IOptionViewModel> forViewModels);
        [NotNull]
        string SerializeViewModels([NotNull] [ItemNotNull] IEnumerable<IOptionViewModel> viewModels);
        [NotNull]
        [ItemNotNull]
        IEnumerable<IOptionViewModel> DeserializeViewModels([NotNull] string serialized);
    }
}
