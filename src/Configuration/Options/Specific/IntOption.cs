/*
 * Integer option whose assigned values are clamped into Min..Max by ParseValue; the implicit
 * conversion yields 0 for a null option.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public class IntOption : NumericValueOption<int>
    {
        public IntOption(int defaultValue = default, string displayName = "", int min = 0, int max = int.MaxValue, int stepSize = 1)
            : base(defaultValue, min, max, stepSize)
        {
            DisplayName = displayName;
        }

        public IntOption() : this(default, string.Empty, 0, int.MaxValue, 1) { }

        public static implicit operator int(IntOption rhs)
        {
            return rhs?.Value ?? default;
        }

        /// <summary>
        /// With Min 0 and Max 10, assigning -5 stores 0 and 42 stores 10, while in-range values
        /// pass through unchanged.
        /// </summary>
        protected override int ParseValue(int value)
        {
            if (value < Min)
                return Min;

            if (value > Max)
                return Max;

            return value;
        }
    }
}
