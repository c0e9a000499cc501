/*
 * Base for numeric options. Min, Max and StepSize are plain notifying properties, while Value
 * routes each assignment through the subclass's ParseValue. It raises a change only when the
 * parsed result differs from the stored one.
 */
using System;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public abstract class NumericValueOption<T> : BaseOption, IValueOption<T> where T : struct
    {
        private T _min;
        public T Min
        {
            get => _min;
            set
            {
                _min = value;
                OnPropertyChanged(nameof(Min));
            }
        }

        private T _max;
        public T Max
        {
            get => _max;
            set
            {
                _max = value;
                OnPropertyChanged(nameof(Max));
            }
        }

        private T _stepSize;
        public T StepSize
        {
            get => _stepSize;
            set
            {
                _stepSize = value;
                OnPropertyChanged(nameof(StepSize));
            }
        }

        private T _value;
        public T Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The comparison happens after parsing, so assigning two different out-of-range
                // values raises one notification, since both clamp to the same bound.
                var parsedValue = ParseValue(value);

                if (_value.Equals(parsedValue))
                    return;
                
                _value = parsedValue;
                OnPropertyChanged(nameof(Value));
            }
        }

        protected NumericValueOption(T defaultValue, T min, T max, T stepSize)
        {
            Min = min;
            Max = max;
            StepSize = stepSize;
            // The default value is written to the field directly, so it skips ParseValue and may
            // lie outside Min..Max.
            _value = defaultValue;
        }

        /// <summary>
        /// Subclasses normalize a candidate value here, for example by clamping, and the result is
        /// what gets stored.
        /// </summary>
        protected abstract T ParseValue(T value);
    }
}
