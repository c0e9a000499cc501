/*
 * Single-selection list over another collection option, where checking one entry unchecks the
 * others. Entries are built as in a checklist: a CheckableWrapper when a resolver is given and the
 * part is T, otherwise a CheckableDummy. Each added entry gets a PropertyChanged handler, which is
 * detached again on removal or clear. After the initial wrapping, the first entry is checked when
 * none is.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection
{
    public abstract class SingleSelectionListOption : ListOptionWrapper<ICheckable>
    {
        [NotNull]
        public string GroupName { get; } = Guid.NewGuid().ToString();
    }

    public class SingleSelectionListOption<T> : SingleSelectionListOption where T : IConfigurationPart
    {
        [CanBeNull]
        private readonly Utils.IExpressionResolver<T, BoolOption> _expressionResolver;

        private readonly SyncBehavior _isVisibleSyncBehavior;

        public SingleSelectionListOption(
            [NotNull]
            ICollectionOption listOption,
            [CanBeNull]
            Utils.IExpressionResolver<T, BoolOption> expressionResolver = null,
            SyncBehavior isVisibleSyncBehavior = SyncBehavior.SyncWithWrappedOption
            )
        {
            _expressionResolver = expressionResolver;
            _isVisibleSyncBehavior = isVisibleSyncBehavior;
            Initialize(listOption);

            // Runs after Initialize, so the handlers are already attached; with an empty source
            // nothing is checked.
            if (this.All(x => !x.IsChecked))
            {
                var first = this.FirstOrDefault();
                if (first != null) first.IsChecked = true;
            }
        }

        protected override ICheckable Wrap(IConfigurationPart item)
        {
            if (_expressionResolver != null && item is T t)
            {
                return new CheckableWrapper<T>(t, _expressionResolver, _isVisibleSyncBehavior);
            }

            return new CheckableDummy(item);
        }

        protected override void AddWrap(ICheckable wrap)
        {
            wrap.PropertyChanged += OnCheckablePropertyChanged;
            base.AddWrap(wrap);
        }

        protected override void RemoveWrap(ICheckable wrap)
        {
            wrap.PropertyChanged -= OnCheckablePropertyChanged;
            base.RemoveWrap(wrap);
        }

        /// <summary>
        /// Handlers come off each entry before the base Clear empties the list.
        /// </summary>
        protected override void ClearWraps()
        {
            foreach (var checkable in this)
            {
                checkable.PropertyChanged -= OnCheckablePropertyChanged;
            }

            base.ClearWraps();
        }

        private void OnCheckablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ICheckable.IsChecked)) return;
            if (!(sender is ICheckable checkable)) return;
            if (!checkable.IsChecked) return;
            // Example: entries A, B and C with A checked. Checking C sets A to false. A's own
            // event then returns early because A is no longer checked.
            var toUncheck = this.Where(c => c.IsChecked).Except(new[] { checkable });
            foreach (var wrap in toUncheck)
            {
                wrap.IsChecked = false;
            }
        }
    }
}
