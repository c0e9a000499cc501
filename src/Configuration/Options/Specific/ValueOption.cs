/*
 * Generic notifying value holder. Assignments equal to the current value, including null replacing
 * null, are ignored, so PropertyChanged fires only on a real change.
 */
using System;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public abstract class ValueOption<T> : BaseOption, IValueOption<T>
    {
        private T _value;
        public T Value
        {
            get { return _value; }
            set 
            { 
                if (_value == null && value == null)
                    return;

                // A null current value falls through here, so any non-null assignment over null is
                // stored.
                if (_value?.Equals(value) ?? false)
                    return;

                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        protected ValueOption(T defaultValue = default)
        {
            _value = defaultValue;
        }
    }
}
