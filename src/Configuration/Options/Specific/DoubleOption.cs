/*
 * Double-valued numeric option: each assigned value passes through ParseValue, which clamps it to
 * Min and Max or otherwise rounds it to Accuracy fractional digits. DisplayedDecimalPlaces is only
 * stored and announced.
 */
using System;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public class DoubleOption : NumericValueOption<double>
    {
        private int _accuracy;
        private int _displayedDecimalPlaces;

        /// <summary>
        /// Accuracy is clamped to 0..15, the digit range Math.Round accepts. For example, 20
        /// becomes 15 and -3 becomes 0.
        /// </summary>
        public int Accuracy
        {
            get => _accuracy;
            set
            {
                if (value < 0) value = 0;
                if (value > 15) value = 15;
                _accuracy = value;
                OnPropertyChanged(nameof(Accuracy));
            }
        }

        public int DisplayedDecimalPlaces 
        {
            get => _displayedDecimalPlaces;
            set 
            {
                _displayedDecimalPlaces = value;
                OnPropertyChanged(nameof(DisplayedDecimalPlaces));
            }
        }

        public DoubleOption(double defaultValue = default, string displayName = "", double min = 0, double max = double.MaxValue, double stepSize = 0.1,
            int displayedDecimalPlaces = 1, int accuracy = 15)
            : base(defaultValue, min, max, stepSize)
        {
            DisplayedDecimalPlaces = displayedDecimalPlaces;
            DisplayName = displayName;
            // Accuracy is set after the base constructor has stored the default value, so that
            // default is never rounded.
            Accuracy = accuracy;
        }

        public static implicit operator double(DoubleOption rhs)
        {
            return rhs?.Value ?? default;
        }

        /// <summary>
        /// Out-of-range values return the bound without rounding. With Accuracy 2, 1.234 becomes
        /// 1.23.
        /// </summary>
        protected override double ParseValue(double value)
        {
            if (value < Min)
                return Min;

            if (value > Max)
                return Max;

            return Math.Round(value, Accuracy);
        }
    }
}
