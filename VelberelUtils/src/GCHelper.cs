using System;

namespace Velberel.Utils
{
    public static class GCHelper
    {
        /// <summary>
        /// Collects up to the given generation, runs the pending finalizers and collects again.
        /// </summary>
        public static void CallGCCycle(uint generation)
        {
            GC.Collect((int)generation);
            GC.WaitForPendingFinalizers();
            GC.Collect((int)generation);
        }
    }
}
