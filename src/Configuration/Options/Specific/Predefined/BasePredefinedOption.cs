/*
 * Options whose value is one of a list of named entries. The selectable entries live in an
 * observable collection, and when that collection changes while the current value is no longer in
 * it, the value moves to the first entry. PredefinedStringOption fixes the value type to string
 * and converts implicitly to the selected string.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined
{
    public class BasePredefinedOption<TValue> : ValueOption<PredefinedValue<TValue>>, IPredefinedOption<TValue>
    {
        public BasePredefinedOption(params PredefinedValue<TValue>[] list)
        : this((IEnumerable<PredefinedValue<TValue>>) list)
        {
        }

        public BasePredefinedOption(IEnumerable<PredefinedValue<TValue>> list)
        {
            AvailableValues = new PredefinedObservableCollection<TValue>(list);

            // The handler is attached after the collection is filled from the initial list, so
            // that list raises no change. Value therefore starts as default until it is assigned
            // or the list changes.
            AvailableValues.CollectionChanged += OnAvailableValuesChanged;
        }

        public TValue SelectedValue => Value.Value;

        private void OnAvailableValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If the list becomes empty, the stale value is kept because there is no entry to fall
            // back on.
            if (!AvailableValues.Contains(Value) && AvailableValues.Count > 0)
            {
                Value = AvailableValues.First();
            }
        }

        public PredefinedObservableCollection<TValue> AvailableValues { get; }

        public void Add(string displayName, TValue value)
        {
            AvailableValues.Add(displayName, value);
        }

        public IEnumerator GetEnumerator() => AvailableValues.GetEnumerator();
    }

    public class PredefinedObservableCollection<T> : ObservableCollection<PredefinedValue<T>>
    {
        public PredefinedObservableCollection(IEnumerable<PredefinedValue<T>> list) : base(list)
        {
        }

        /// <summary>
        /// Wraps the pair in a PredefinedValue so callers can add entries without constructing one.
        /// </summary>
        public void Add(string displayName, T value)
        {
            base.Add(new PredefinedValue<T>(displayName, value));
        }
    }

    public class PredefinedStringOption : BasePredefinedOption<string>
    {
        public PredefinedStringOption(params PredefinedValue<string>[] list)
            : base(list)
        {

        }

        public PredefinedStringOption(IEnumerable<PredefinedValue<string>> list)
            : base(list)
        {

        }

        public static implicit operator string(PredefinedStringOption option)
        {
            return option.Value.Value;
        }
    }
}
