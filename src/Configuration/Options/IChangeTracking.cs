/*
 * Two events that mark the start and the completion of a batch of changes.
 */
using System;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IChangeTracking
    {
        event EventHandler ChangesBegin;
        event EventHandler ChangesMade;
    }
}
