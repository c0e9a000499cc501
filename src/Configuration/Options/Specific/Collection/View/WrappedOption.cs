/*
 * Wraps one option so it can appear in a view list. Display name and visibility are copied once.
 * Every property change of the wrapped option is re-raised under the same name. Target points back
 * to the wrapped option, which is used to match removed parts by Guid.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.View
{
    public sealed class WrappedOption<TViewedAs, TWrapped> : BaseOption, IWrappingOption
        where TWrapped : IConfigurationPart
        where TViewedAs : IConfigurationPart
    {
        [NotNull] public TWrapped Option { get; }
        public WrappedOption(TWrapped option)
        {
            Option = option;
            Option.PropertyChanged += (sender, args) => { OnPropertyChanged(args.PropertyName); };
            Target = option;

            IsVisible = option.IsVisible;
            DisplayName = option.DisplayName;
        }

        public IConfigurationPart Target { get; }
    }
}
