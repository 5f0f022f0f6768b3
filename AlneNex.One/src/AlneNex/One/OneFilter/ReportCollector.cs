/*
 * The warnings the filter window gathers while it loads a profile (written from its callers: a
 * saved category or parameter the document lacks); the window shows them once and clears them.
 * They go to the tool's one shared report list (ReportViewModel), which the reports window shows.
 */
using Support;

namespace AlneNex.One.OneFilter
{
    internal static class ReportCollector
    {
        internal static ReportViewModel Instance => ReportViewModel.Instance;
    }
}
