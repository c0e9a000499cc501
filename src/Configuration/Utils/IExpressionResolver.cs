/*
 * Reads a value from an object along a fixed path and lets callers subscribe to property changes
 * along that path.
 */
using System.ComponentModel;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Utils
{
    public interface IExpressionResolver<T, TResult>
    {
        TResult Get([NotNull] T obj);

        void AddPropertyChangedEventHandler([NotNull] T obj, [NotNull] PropertyChangedEventHandler handler);
    }
}
