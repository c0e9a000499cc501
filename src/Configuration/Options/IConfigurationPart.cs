/*
 * Contract for one configuration element: identity, display text, error state, visibility, change
 * notifications, disposal, and a step that assigns its persistence identity from a GUID generator
 * and an index.
 */
using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IConfigurationPart : IIdentifiable, INotifyPropertyChanged, IDisposable, IChangeTracking
    {
        [CanBeNull]
        string AutomationId { get; }

        [CanBeNull]
        string DisplayName { get; set; }
        IErrorState Error { get; }

        bool IsVisible { get; set; }

        void ConfigureForPersistence(
            [NotNull]
            ISeededGuidGenerator rootGenerator,
            int index);
        bool CanBePersisted { get; }
    }
}
