/*
 * Pairs a display label with a value; two instances are equal when both the label and the value
 * match, with the value compared by the default comparer for T.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined
{
    public class PredefinedValue<T>
    {
        public string DisplayName { get; }
        public T Value { get; }

        public PredefinedValue(string displayName, T value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is PredefinedValue<T> other))
            {
                return false;
            }

            return Equals(other);
        }

        private bool Equals(PredefinedValue<T> other)
        {
            return DisplayName == other.DisplayName && EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            // The label hash is multiplied by 397 and XORed with the value hash; a null label
            // counts as 0.
            return ((DisplayName != null ? DisplayName.GetHashCode() : 0) * 397) ^ EqualityComparer<T>.Default.GetHashCode(Value);
        }
    }
}
