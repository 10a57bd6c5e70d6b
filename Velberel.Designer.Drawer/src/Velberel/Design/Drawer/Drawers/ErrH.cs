/*
 * Writes a shape's handled errors to the trace listeners of the configuration.
 */
using System.Diagnostics;

namespace Velberel.Design.Drawer.Drawers
{
    internal static class ErrH
    {
        internal enum _LogPriority
        {
            Info
        }

        internal static void Log(string className, string method, string message, _LogPriority priority)
        {
            Trace.TraceInformation("{0}.{1} ({2}): {3}", className, method, priority, message);
        }
    }
}
