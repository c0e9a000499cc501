/*
 * Mirrors a ListOption<TWrapped> as a list of WrappedOption entries typed for TViewedAs. Each part
 * is cast back to TWrapped, which matches the item type of the source list.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.View
{
    public class ListOptionView<TViewedAs, TWrapped> : ListOptionWrapper<WrappedOption<TViewedAs, TWrapped>>
        where TWrapped : IConfigurationPart
        where TViewedAs : class, IConfigurationPart
    {
        public ListOptionView(ListOption<TWrapped> listOption)
        {
            Initialize(listOption);
        }

        protected override WrappedOption<TViewedAs, TWrapped> Wrap(IConfigurationPart item)
        {
            return new WrappedOption<TViewedAs, TWrapped>((TWrapped)item);
        }
    }
}
