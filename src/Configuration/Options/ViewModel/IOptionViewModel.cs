/*
 * The contract for option view models: each is identified by an option GUID, finds its option
 * through a resolver, reports pending differences, writes them back and can be disposed.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public interface IOptionViewModel : INotifyPropertyChanged, IDisposable
    {
        Guid OptionGuid { get; }

        [CanBeNull]
        IOptionResolver OptionResolver { get; set; }

        bool IsValueDifferentFromConfiguration();

        void WriteValueIntoConfiguration();

        bool HasGuid(Guid guid);
    }
}
