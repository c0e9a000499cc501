/*
 * View model for one checkable entry. IsChecked reads and writes the resolved ICheckable directly,
 * and also remembers the last assigned value so it can be written again or compared with the
 * configuration. The entry's Target gets its own view model from the factory and inherits this
 * view model's resolver.
 */
using System;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.Checklist
{
    public class CheckableViewModel : BaseOptionViewModel<ICheckable>
    {
        private IOptionViewModel _target;

        private bool _lastSetValue;
        /// <summary>
        /// Separates a value that was never set from a remembered false.
        /// </summary>
        private bool _lastSetValueHasProperValue;

        public CheckableViewModel(ICheckable checkable, IOptionViewModelFactory viewModelFactory)
            : base(checkable.Guid)
        {
            OptionGuid = checkable.Guid;
            Target = viewModelFactory.Produce(checkable.Target);
        }

        public CheckableViewModel() : base(Guid.Empty) { }

        public IOptionViewModel Target
        {
            get => _target;
            set
            {
                _target = value;
                OnPropertyChanged(nameof(Target));
            }
        }

        /// <summary>
        /// Reads as unchecked when no option resolves.
        /// </summary>
        private bool Get() => Option()?.IsChecked ?? false;

        private void Set(bool value)
        {
            _lastSetValue = value;
            _lastSetValueHasProperValue = true;

            var option = Option();

            // The value is remembered even when no option is resolved, so
            // WriteValueIntoConfiguration can apply it once one is.
            if (option is null)
                return;

            // The option is assigned only when its value differs, so an equal value causes no
            // write.
            if (!option.IsChecked.Equals(value))
                option.IsChecked = value;
        }

        protected override void SetOptionResolverInternal(IOptionResolver optionResolver)
        {
            base.SetOptionResolverInternal(optionResolver);

            if (Target != null)
                Target.OptionResolver = OptionResolver;
        }

        public bool IsChecked
        {
            get => Get();
            set => Set(value);
        }

        public override void WriteValueIntoConfiguration()
        {
            if (_lastSetValueHasProperValue)
                Set(_lastSetValue);
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            // Stays false until IsChecked has been assigned once. After that it is true only when
            // the resolved option has drifted from the remembered value.
            return _lastSetValueHasProperValue && _lastSetValue != IsChecked;
        }

        public override string ToString()
        {
            return "{Checkable \"" + DisplayName + "\": " +
                   (IsChecked ? "Checked" : "Not checked")
                   + (OptionGuid == Guid.Empty ? "[No GUID]" : string.Empty) + "}";
        }
    }
}
