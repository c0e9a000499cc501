/*
 * Lists four conditions an assertion may test: true, false, null, not null.
 */
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core
{
    public enum AssertionConditionType
    {
        IS_TRUE,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL
    }

}
