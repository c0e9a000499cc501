/*
 * Keeps a list of wrapper items in step with a source collection option. Initialize wraps each
 * existing source part through the subclass's Wrap and then subscribes to the source's
 * CollectionChanged. Adds wrap new parts, removes drop the wrappers whose Target Guid matches a
 * removed part, a replace does both, and a reset clears all wrappers. Subclasses call Initialize
 * after setting any state that Wrap reads. They may override the AddWrap, RemoveWrap and
 * ClearWraps hooks to act on each wrapper.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    public abstract class ListOptionWrapper<T> : ListOption<T>
        where T : Checklist.IWrappingOption
    {
        protected abstract T Wrap(IConfigurationPart item);

        protected void Initialize(ICollectionOption listOption)
        {
            foreach (var item in listOption.Parts)
            {
                AddWrap(Wrap(item));
            }

            listOption.CollectionChanged += ListOptionOnCollectionChanged;
        }

        private void ListOptionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    var addedParts = e.NewItems.OfType<IConfigurationPart>();
                    // Parts whose Guid already appears among the wrappers are skipped.
                    var addedItems = addedParts.Where(x => this.All(i => i.Guid != x.Guid)).ToList();
                    foreach (var item in addedItems)
                    {
                        AddWrap(Wrap(item));
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    var removedItems = e.OldItems.OfType<IConfigurationPart>();
                    // Materialised with ToList before removing, because removal changes the list
                    // being enumerated.
                    var removedWraps = this.Where(existing => removedItems.Any(removed => removed.Guid == existing.Target.Guid)).ToList();
                    foreach (var item in removedWraps)
                    {
                        RemoveWrap(item);
                    }

                    // After the old wrappers are gone, a replace continues into the add branch so
                    // the new items get wrapped.
                    if (e.Action == NotifyCollectionChangedAction.Replace) goto case NotifyCollectionChangedAction.Add;
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ClearWraps();
                    break;
            }
        }

        protected virtual void RemoveWrap(T wrap)
        {
            Remove(wrap);
        }

        protected virtual void AddWrap(T wrap)
        {
            Add(wrap);
        }

        protected virtual void ClearWraps()
        {
            Clear();
        }
    }
}
