/*
 * A wrapping option with a checked flag that can be read and set.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public interface ICheckable : IWrappingOption
    {
        bool IsChecked { get; set; }
    }
}
