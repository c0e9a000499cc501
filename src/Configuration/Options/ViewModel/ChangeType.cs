/*
 * Tells whether child view models were added to or removed from a collection view model.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public enum ChangeType
    {
        Added,
        Removed
    }
}
