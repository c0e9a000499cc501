/*
 * An option exposing a typed value that callers can both read and set.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    public interface IValueOption<T> : IOption
    {
        T Value { get; set; }
    }
}
