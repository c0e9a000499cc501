/*
 * Adapts a configuration part to ICheckable by exposing one of its BoolOption members, found
 * through an expression resolver, as IsChecked. Changes flow both ways. Setting IsChecked writes
 * the bool option. Any change on the wrapped part re-resolves the option and raises IsChecked when
 * the value differs from the last one seen. Changes on the bool option are forwarded as IsChecked,
 * DisplayName or a visibility update. Visibility follows the wrapped part, the bool option, or
 * neither, according to the sync behavior.
 */
using System.ComponentModel;
using Cyravex.SelectionEngine.Core.Configuration.Utils;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public class CheckableWrapper<T> : BaseOption, ICheckable where T : IConfigurationPart
    {
        [NotNull]
        private readonly IExpressionResolver<T, BoolOption> _expressionResolver;

        [NotNull]
        private BoolOption _option;
        [NotNull]
        public T WrappedObject { get; }

        private SyncBehavior _isVisibleSyncBehavior;

        /// <summary>
        /// Last IsChecked value that was set or reported; used to raise IsChecked only when the
        /// resolved value has really changed.
        /// </summary>
        private bool _lastSetValue;

        public CheckableWrapper([NotNull]
            T wrappedObject, [NotNull]
            IExpressionResolver<T, BoolOption> expressionResolver,
            SyncBehavior isVisibleSyncBehavior = SyncBehavior.SyncWithWrappedOption)
        {
            WrappedObject = wrappedObject;
            IsVisible = WrappedObject.IsVisible;
            DisplayName = WrappedObject.DisplayName;
            _expressionResolver = expressionResolver;
            // Must be resolved before the subscription below, which attaches to this instance.
            _option = BoolOption();
            expressionResolver.AddPropertyChangedEventHandler(wrappedObject, OnAnyWrappedPropertyChanged);
            _option.PropertyChanged += OnBoolOptionChanged;
            IsVisibleSyncBehavior = isVisibleSyncBehavior;
            SyncVisibility();
        }

        private void OnBoolOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A change to the option's Value surfaces as IsChecked.
                case nameof(_option.Value):
                    OnPropertyChanged(nameof(IsChecked));
                    return;
                case nameof(_option.DisplayName):
                    OnPropertyChanged(e.PropertyName);
                    return;
                // Under SyncWithWrappedOption this still re-reads the wrapped part's visibility,
                // so the option's own visibility has no effect.
                case nameof(_option.IsVisible):
                    SyncVisibility();
                    return;
                default:
                    return;
            }
        }

        private void OnAnyWrappedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var currentOption = BoolOption();

            // The resolver may now return a different BoolOption instance; the field switches to
            // it so that IsChecked reads the current one.
            if (_option != null && !ReferenceEquals(_option, currentOption))
            {
                _option = currentOption;
            }

            // Example: _lastSetValue is false and the resolved option now reads true, so the field
            // becomes true and one IsChecked notification fires; a later unrelated change raises
            // nothing.
            if (_lastSetValue != IsChecked)
            {
                _lastSetValue = IsChecked;
                OnPropertyChanged(nameof(IsChecked));
            }

            if (e.PropertyName == nameof(IConfigurationPart.IsVisible)) SyncVisibility();
        }

        public bool IsChecked
        {
            get { return _option.Value; }
            set
            {
                // Recorded before the write, so a wrapped-part event caused by that write finds no
                // difference and does not raise IsChecked a second time.
                _lastSetValue = value;
                _option.Value = value;
            }
        }

        public IConfigurationPart Target => WrappedObject;

        public SyncBehavior IsVisibleSyncBehavior
        {
            get => _isVisibleSyncBehavior;
            set
            {
                _isVisibleSyncBehavior = value;
                SyncVisibility();
            }
        }

        /// <summary>
        /// SyncWithWrappedOption copies the wrapped part's visibility, SyncWithTargetOption copies
        /// the bool option's visibility, and DontSync leaves IsVisible untouched; values outside
        /// these three also do nothing.
        /// </summary>
        private void SyncVisibility()
        {
            switch (IsVisibleSyncBehavior)
            {
                case SyncBehavior.SyncWithWrappedOption:
                    IsVisible = WrappedObject.IsVisible;
                    return;
                case SyncBehavior.SyncWithTargetOption:
                    IsVisible = BoolOption().IsVisible;
                    return;
                case SyncBehavior.DontSync:
                    return;
            }
        }

        /// <summary>
        /// Resolved anew on every call, so it reflects the wrapped part's current member.
        /// </summary>
        private BoolOption BoolOption()
        {
            return _expressionResolver.Get(WrappedObject);
        }

        /// <summary>
        /// The wrapper owns the wrapped part and disposes it together with itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing) return;
            WrappedObject?.Dispose();
        }
    }
}
