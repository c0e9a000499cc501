/*
 * Collection view model for a single-selection list. It adds only GroupName, read from the
 * resolved option, which is null when no option resolves.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.SingleSelection
{
    public class SingleSelectionListOptionViewModel : BaseCollectionOptionViewModel<SingleSelectionListOption>
    {
        public string GroupName => Option()?.GroupName;

        public SingleSelectionListOptionViewModel(SingleSelectionListOption checklist, IOptionViewModelFactory viewModelFactory)
            : base(checklist, viewModelFactory)
        {
        }

        public SingleSelectionListOptionViewModel() { }
    }
}
