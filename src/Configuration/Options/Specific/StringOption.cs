/*
 * String option with a display name. The parameterless constructor starts it empty, and the
 * implicit conversion returns an empty string when the option or its value is null.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public class StringOption : ValueOption<string>
    {
        public StringOption(string defaultValue, string displayName = "")
            : base(defaultValue)
        {
            DisplayName = displayName;
        }

        public StringOption() : this(string.Empty, string.Empty) { }

        public static implicit operator string(StringOption rhs)
        {
            return rhs?.Value ?? string.Empty;
        }
    }
}
