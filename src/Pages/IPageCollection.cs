/*
 * Declares an empty interface with no members.
 */
namespace Cyravex.SelectionEngine.Core.Pages
{
    public interface IPageCollection
    {
    }
}
