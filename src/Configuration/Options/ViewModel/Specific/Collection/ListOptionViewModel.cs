/*
 * General collection view model over any ICollectionOption, taking all child building, syncing and
 * write-back behavior from its base.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection
{
    public class ListOptionViewModel : BaseCollectionOptionViewModel<ICollectionOption>
    {
        public ListOptionViewModel(ICollectionOption listOption, IOptionViewModelFactory viewModelFactory)
            : base(listOption, viewModelFactory) { }

        public ListOptionViewModel() { }
    }
}
