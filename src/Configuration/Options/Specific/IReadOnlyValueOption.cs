/*
 * An option exposing a typed value that callers can read but not set.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public interface IReadOnlyValueOption<T> : IOption
    {
        T Value { get; }
    }
}
