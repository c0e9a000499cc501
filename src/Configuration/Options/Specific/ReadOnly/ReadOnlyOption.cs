/*
 * Wraps another option, copying its visibility and display name once. It forwards that option's
 * property-change notifications under the same property names, and disposing the wrapper disposes
 * the wrapped option.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ReadOnly
{
    public class ReadOnlyOption : BaseOption
    {
        public IOption Option { get; }

        public ReadOnlyOption(IOption option)
        {
            Option = option;
            option.PropertyChanged += (sender, args) => OnPropertyChanged(args.PropertyName);
            IsVisible = option.IsVisible;
            DisplayName = option.DisplayName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Option?.Dispose();
        }
    }
}
