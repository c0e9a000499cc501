/*
 * Base class for options that holds an identity GUID, display properties and an error state. The
 * GUID is random until ConfigureForPersistence replaces it with a generator-derived value and sets
 * CanBePersisted. Every notified property change is wrapped as ChangesBegin, then PropertyChanged,
 * then ChangesMade.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public abstract class BaseOption : IOption
    {
        private string _displayName;
        private bool _isVisible = true;

        /// <summary>
        /// A new random value on each construction, so it is reproducible only after
        /// ConfigureForPersistence.
        /// </summary>
        public Guid Guid { get; private set; } = Guid.NewGuid();

        public bool CanBePersisted { get; private set; }

        [CanBeNull]
        public string AutomationId { get; set; }

        [NotNull]
        public IErrorState Error { get; } = new ErrorState();

        public string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler ChangesBegin;
        public event EventHandler ChangesMade;

        /// <summary>
        /// Guid and CanBePersisted have private setters, so an override must call this base method
        /// to set them.
        /// </summary>
        public virtual void ConfigureForPersistence(ISeededGuidGenerator rootGenerator, int index)
        {
            Guid = rootGenerator.GenerateGuid(index);
            CanBePersisted = true;
        }

        /// <summary>
        /// The order lets ChangesMade listeners run after every PropertyChanged handler has seen
        /// the new value.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            OnChangesBegin();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            OnChangeMade();
        }

        protected void OnChangesBegin() => ChangesBegin?.Invoke(this, EventArgs.Empty);

        protected void OnChangeMade() => ChangesMade?.Invoke(this, EventArgs.Empty);

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// An empty hook; Dispose passes true, and no finalizer calls it with false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
