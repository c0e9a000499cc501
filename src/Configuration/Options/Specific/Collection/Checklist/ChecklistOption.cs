/*
 * A list of checkable entries that mirrors another collection option through ListOptionWrapper.
 * Parts of type T get a CheckableWrapper bound through the resolver. Every other part, and every
 * part when no resolver is given, gets a CheckableDummy with its own flag.
 */
using Cyravex.SelectionEngine.Core.Configuration.Utils;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public class ChecklistOption<T> : ListOptionWrapper<ICheckable> where T : IConfigurationPart
    {
        [CanBeNull] private readonly IExpressionResolver<T, BoolOption> _expressionResolver;
        private readonly SyncBehavior _isVisibleSyncBehavior;

        public ChecklistOption([NotNull] ICollectionOption listOption,
            [CanBeNull]
            IExpressionResolver<T, BoolOption> expressionResolver = null,
            SyncBehavior isVisibleSyncBehavior = SyncBehavior.SyncWithWrappedOption)
        {
            _expressionResolver = expressionResolver;
            _isVisibleSyncBehavior = isVisibleSyncBehavior;
            // Runs after both fields are set because Wrap reads them for each existing part.
            Initialize(listOption);
        }

        protected override ICheckable Wrap(IConfigurationPart item)
        {
            if (_expressionResolver != null && item is T t)
            {
                return new CheckableWrapper<T>(t, _expressionResolver, _isVisibleSyncBehavior);
            }

            return new CheckableDummy(item);
        }
    }
}
