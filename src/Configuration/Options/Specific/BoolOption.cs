/*
 * Boolean option carrying a display name, with an implicit conversion to bool that yields false
 * when the option itself is null.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public class BoolOption : ValueOption<bool>
    {
        public BoolOption(bool defaultValue, string displayName = "")
            : base(defaultValue)
        {
            DisplayName = displayName;
        }

        public BoolOption() : this(false, string.Empty) { }

        public static implicit operator bool(BoolOption rhs)
        {
            return rhs?.Value ?? false;
        }
    }
}
