/*
 * Read-only views over options. ReadOnlyViewFactory picks a wrapper that exposes the current
 * string Value for a StringOption, and a plain ReadOnlyOption for any other option.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ReadOnly
{
    public class ReadOnlyStringOption : ReadOnlyOption, IReadOnlyValueOption<string>
    {
        private readonly StringOption _option;

        /// <summary>
        /// Reads through to the wrapped option on each access, so the view reflects that option's
        /// current value.
        /// </summary>
        public string Value => _option.Value;

        public ReadOnlyStringOption(StringOption option) : base(option)
        {
            _option = option;
        }
    }

    internal static class ReadOnlyViewFactory
    {
        public static ReadOnlyOption ToReadOnlyOption(IOption option)
        {
            switch (option)
            {
                case StringOption stringOption:
                    return new ReadOnlyStringOption(stringOption);
                default:
                    return new ReadOnlyOption(option);
            }
        }
    }
}
