/*
 * The measurements the performance and step trackers take: a running stopwatch, the process and
 * its processor time, and the bytes the process has allocated so far.
 */
using System;
using System.Diagnostics;

namespace Support
{
    internal static class PerformanceHelper
    {
        internal static Stopwatch StartStopwatch() => Stopwatch.StartNew();

        internal static Process GetCurrentProcess() => Process.GetCurrentProcess();

        internal static TimeSpan GetProcessorTime(Process process) => process.TotalProcessorTime;

        internal static TimeSpan GetElapsedTime(Stopwatch stopwatch) => stopwatch.Elapsed;
    }

    internal static class AllocHelper
    {
        internal static long GetCurrentAllocatedBytes() => GC.GetTotalAllocatedBytes();
    }
}
