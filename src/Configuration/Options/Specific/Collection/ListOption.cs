/*
 * Observable list of configuration parts of type T that also produces derived lists: checklists,
 * single-selection lists and typed views, each of which follows this list's changes. Every change
 * to the inner ObservableCollection is re-raised as this option's CollectionChanged, bracketed by
 * change-begin and change-made notifications. Persistence setup branches the generator by the
 * list's index and numbers the items from zero. The generator and the counter are kept so that
 * items added later continue the numbering. Disposing the list disposes each item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    public class ListOption<T> : BaseOption, ICollection<T>, ICollectionOption where T : IConfigurationPart
    {
        /// <summary>
        /// Backing store; its own events drive this list's CollectionChanged.
        /// </summary>
        [NotNull]
        private readonly ObservableCollection<T> _collection = new ObservableCollection<T>();

        /// <summary>
        /// Next index handed to an item for persistence; reset to zero by ConfigureForPersistence
        /// and advanced by Add.
        /// </summary>
        private int _persistenceIndex;
        /// <summary>
        /// Null until ConfigureForPersistence runs; while it is null, Add does no persistence
        /// setup.
        /// </summary>
        private ISeededGuidGenerator _persistenceGuidGenerator;

        public ListOption(string listHeader = "")
        {
            DisplayName = listHeader;
            // Raises change-begin, forwards the original args with this list as sender, then
            // raises change-made.
            _collection.CollectionChanged += (sender, args) =>
            {
                OnChangesBegin();
                CollectionChanged?.Invoke(this, args);
                OnChangeMade();
            };
        }

        /// <summary>
        /// Shortcut that keeps each entry's visibility synced with its wrapped item.
        /// </summary>
        public Checklist.ChecklistOption<T> AsCheckList(
            [NotNull]
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            string displayName = null)
        {
            return AsCheckList(isCheckedPropertySelector, displayName, Checklist.SyncBehavior.SyncWithWrappedOption);
        }

        public Checklist.ChecklistOption<T> AsCheckList(
            [NotNull]
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            Checklist.SyncBehavior isVisibleSyncBehavior)
        {
            return AsCheckList(isCheckedPropertySelector, null, isVisibleSyncBehavior);
        }

        /// <summary>
        /// The result depends on the shape of the selector body. A member access such as x =&gt;
        /// x.Enabled yields a checklist bound through an ExpressionResolver. A UnaryExpression
        /// body, for example a conversion, is rejected with an ArgumentException. Any other body
        /// gives a checklist with no resolver, whose entries are all CheckableDummy.
        /// </summary>
        [NotNull]
        public virtual Checklist.ChecklistOption<T> AsCheckList(
            [NotNull]
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            string displayName,
            Checklist.SyncBehavior isVisibleSyncBehavior
            )
        {
            if (isCheckedPropertySelector.Body is System.Linq.Expressions.MemberExpression)
            {
                var resolver = new Utils.ExpressionResolver<T, BoolOption>(isCheckedPropertySelector);
                var result = new Checklist.ChecklistOption<T>(this, resolver, isVisibleSyncBehavior);
                // A null displayName leaves the checklist's own empty name.
                if (displayName != null) result.DisplayName = displayName;
                return result;
            }

            if (isCheckedPropertySelector.Body is System.Linq.Expressions.UnaryExpression unaryExpression)
            {
                throw new ArgumentException($"Given Expression pointed to a constant and therefore cannot be used " +
                                            $"as the property for a checklists \"{nameof(Checklist.ICheckable.IsChecked)}\" property. " +
                                            $"If you used a {nameof(BoolOption)}, make sure to bind to " +
                                            $"{nameof(BoolOption)}.{nameof(BoolOption.Value)} not the option itself! (Target: \"{typeof(T).Name}\" Property: \"{unaryExpression.Operand}\")");
            }

            // No resolver is passed, so every entry becomes a CheckableDummy.
            return new Checklist.ChecklistOption<T>(this);
        }

        public SingleSelection.SingleSelectionListOption<T> AsRadioButtons(
            [CanBeNull]
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            string displayName = null)
        {
            return AsRadioButtons(isCheckedPropertySelector, displayName, Checklist.SyncBehavior.SyncWithWrappedOption);
        }

        public SingleSelection.SingleSelectionListOption<T> AsRadioButtons(
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            Checklist.SyncBehavior isVisibleSyncBehavior)
        {
            return AsRadioButtons(isCheckedPropertySelector, null, isVisibleSyncBehavior);
        }

        /// <summary>
        /// Same rules as AsCheckList, except that a null selector is accepted: the null-conditional
        /// checks skip both branches and the result has no resolver.
        /// </summary>
        [NotNull]
        public virtual SingleSelection.SingleSelectionListOption<T> AsRadioButtons(
            System.Linq.Expressions.Expression<Func<T, BoolOption>> isCheckedPropertySelector,
            string displayName,
            Checklist.SyncBehavior isVisibleSyncBehavior)
        {
            if (isCheckedPropertySelector?.Body is System.Linq.Expressions.MemberExpression)
            {
                var resolver = new Utils.ExpressionResolver<T, BoolOption>(isCheckedPropertySelector);
                var result = new SingleSelection.SingleSelectionListOption<T>(this, resolver, isVisibleSyncBehavior);
                if (displayName != null) result.DisplayName = displayName;
                return result;
            }

            if (isCheckedPropertySelector?.Body is System.Linq.Expressions.UnaryExpression unaryExpression)
            {
                throw new ArgumentException($"Given Expression pointed to a constant and therefore cannot be used " +
                                            $"as the property for a checklists \"{nameof(Checklist.ICheckable.IsChecked)}\" property. " +
                                            $"If you used a {nameof(BoolOption)}, make sure to bind to " +
                                            $"{nameof(BoolOption)}.{nameof(BoolOption.Value)} not the option itself! (Target: \"{typeof(T).Name}\" Property: \"{unaryExpression.Operand}\")");
            }

            // Even without a resolver, the constructor checks the first entry when none is
            // checked.
            return new SingleSelection.SingleSelectionListOption<T>(this);
        }

        /// <summary>
        /// Wraps each item as a WrappedOption typed for TView; the view follows this list's later
        /// changes.
        /// </summary>
        public View.ListOptionView<TView, T> ViewAsListOf<TView>(string displayName = null) where TView : class, IConfigurationPart
        {
            var result = new View.ListOptionView<TView, T>(this);
            if (displayName != null) result.DisplayName = displayName;
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            DisposeChildren(disposing);
        }

        /// <summary>
        /// Overridable so subclasses can change how items are released; this version disposes every
        /// item.
        /// </summary>
        protected virtual void DisposeChildren(bool disposing)
        {
            foreach (var item in this)
                item.Dispose();
        }

        /// <summary>
        /// Example: a list at index 2 under generator G gives its three items G.Branch(2) with
        /// indices 0, 1 and 2, and an item added afterwards gets index 3.
        /// </summary>
        public override void ConfigureForPersistence(ISeededGuidGenerator rootGenerator, int index)
        {
            base.ConfigureForPersistence(rootGenerator, index);
            _persistenceIndex = 0;
            _persistenceGuidGenerator = rootGenerator.Branch(index);
            foreach (var part in Parts)
            {
                part.ConfigureForPersistence(_persistenceGuidGenerator, _persistenceIndex++);
            }
        }

        /// <summary>
        /// Re-filtered on each enumeration, so it always reflects the current contents.
        /// </summary>
        [ItemNotNull, NotNull]
        public IEnumerable<IConfigurationPart> Parts => _collection.OfType<IConfigurationPart>();


        public IEnumerator<T> GetEnumerator()
        {
            return _collection.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual void Add(T item)
        {
            // The item is added first, so CollectionChanged subscribers see it before it has its
            // persistence identity.
            _collection.Add(item);
            if (_persistenceGuidGenerator != null)
            {
                item.ConfigureForPersistence(_persistenceGuidGenerator, _persistenceIndex++);
            }
        }

        /// <summary>
        /// Raises a Reset event; items are not disposed and the persistence counter is not reset.
        /// </summary>
        public virtual void Clear()
        {
            _collection.Clear();
        }

        public bool Contains(T item)
        {
            return _collection.Contains(item);
        }

        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            _collection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Does not dispose the item or renumber the remaining ones.
        /// </summary>
        public virtual bool Remove(T item)
        {
            return _collection.Remove(item);
        }

        public int Count => _collection.Count;

        public bool IsReadOnly => false;

        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
