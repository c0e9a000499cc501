/*
 * Observable error text for an option, plus whether that error is shown.
 */
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IErrorState : INotifyPropertyChanged
    {
        [CanBeNull]
        string ErrorText { get; set; }

        bool IsVisible { get; }
    }
}
