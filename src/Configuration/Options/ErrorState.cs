/*
 * Holds an error text and derives visibility from it. A null or empty text counts as no error.
 * Setting the text also raises a change for IsVisible, because that property is computed and has
 * no setter of its own to notify.
 */
using System.ComponentModel;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public class ErrorState : IErrorState
    {
        private string _errorText;

        public string ErrorText
        {
            get => _errorText;
            set
            {
                _errorText = value;
                OnPropertyChanged(nameof(ErrorText));
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public bool IsVisible => !string.IsNullOrEmpty(ErrorText);

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
