/*
 * A view model base that stores only its option's GUID and looks the option up through the
 * resolver on every access. It therefore sees whichever part currently carries that GUID. The
 * lookup yields null when there is no resolver, no part matches, or the match is not a T. Derived
 * classes supply the difference check and the write-back.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public abstract class BaseOptionViewModel<T> : IOptionViewModel where T : class, IConfigurationPart
    {
        private IOptionResolver _optionResolver;

        protected BaseOptionViewModel(Guid optionGuid)
        {
            OptionGuid = optionGuid;
        }

        public Guid OptionGuid { get; protected set; }

        public IOptionResolver OptionResolver
        {
            get => _optionResolver;
            set => SetOptionResolverInternal(value);
        }

        [CanBeNull]
        public string DisplayName => Option()?.DisplayName;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ChildChangedEventArgs> ChildChanged;

        /// <summary>
        /// Virtual so derived types can react when a resolver is set; this base version stores it
        /// and raises the change.
        /// </summary>
        protected virtual void SetOptionResolverInternal(IOptionResolver optionResolver)
        {
            _optionResolver = optionResolver;
            OnPropertyChanged(nameof(OptionResolver));
        }

        /// <summary>
        /// Every call goes through the resolver, so keep calls out of tight loops when resolution
        /// is slow, as with TreeResolver's full walk.
        /// </summary>
        [CanBeNull]
        protected T Option() => OptionResolver?.Resolve(OptionGuid) as T;

        public abstract bool IsValueDifferentFromConfiguration();

        public abstract void WriteValueIntoConfiguration();

        /// <summary>
        /// By default this matches only the view model's own GUID.
        /// </summary>
        public virtual bool HasGuid(Guid guid) => guid == OptionGuid;

        public virtual void Dispose()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void InvokeChildChanged(ChildChangedEventArgs e)
        {
            ChildChanged?.Invoke(this, e);
        }
    }
}
