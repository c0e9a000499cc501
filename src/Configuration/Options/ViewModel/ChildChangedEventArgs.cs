/*
 * Carries a change kind and the child view models it affects, both fixed at construction. The list
 * must be non-null and hold no nulls.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public class ChildChangedEventArgs : EventArgs
    {
        public ChildChangedEventArgs(ChangeType changeType, [NotNull, ItemNotNull] IReadOnlyList<IOptionViewModel> viewModels)
        {
            ChangeType = changeType;
            ViewModels = viewModels;
        }

        public ChangeType ChangeType { get; }

        [NotNull, ItemNotNull]
        public IReadOnlyList<IOptionViewModel> ViewModels { get; }
    }
}
