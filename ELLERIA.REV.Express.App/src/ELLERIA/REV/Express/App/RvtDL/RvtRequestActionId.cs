/*
 * Request action identifiers; None is zero, so it is the default for an uninitialised value.
 */
using System.Collections.Concurrent;

namespace ELLERIA.REV.Express.App.RvtDL
{
    public enum RvtRequestActionId
    {
        None = 0,

        TestRequest = 999,
    }
}
