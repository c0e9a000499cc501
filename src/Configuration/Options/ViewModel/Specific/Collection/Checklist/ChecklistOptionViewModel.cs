/*
 * Collection view model for a checklist whose parts are ICheckable, with all behavior coming from
 * BaseCollectionOptionViewModel. The parameterless constructor leaves it without children or a
 * factory.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.Checklist
{
    public class ChecklistOptionViewModel : BaseCollectionOptionViewModel<ListOptionWrapper<ICheckable>>
    {
        public ChecklistOptionViewModel(ListOptionWrapper<ICheckable> checklist, IOptionViewModelFactory viewModelFactory)
            : base(checklist, viewModelFactory)
        {
        }

        public ChecklistOptionViewModel() { }
    }
}
