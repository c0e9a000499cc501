/*
 * A view model with an observable list of child view models and an event that reports children
 * being added or removed.
 */
using System;
using System.Collections.ObjectModel;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public interface ICollectionOptionViewModel : IOptionViewModel
    {
        ObservableCollection<IOptionViewModel> Children { get; }

        event EventHandler<ChildChangedEventArgs> ChildChanged;
    }
}
