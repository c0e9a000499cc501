/*
 * Lists three sync modes: with the wrapped option, with the target option, or none.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public enum SyncBehavior
    {
        SyncWithWrappedOption,
        SyncWithTargetOption,
        DontSync
    }
}
