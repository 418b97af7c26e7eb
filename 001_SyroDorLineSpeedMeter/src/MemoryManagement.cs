using System;

namespace SyroDor.LineSpeedMeter
{
    /// <summary>
    /// Gives memory back after start-up and after each test.
    /// </summary>
    static class MemoryManagement
    {
        /// <summary>
        /// Collects garbage, runs pending finalizers, and collects what they released.
        /// </summary>
        internal static void FlushMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
