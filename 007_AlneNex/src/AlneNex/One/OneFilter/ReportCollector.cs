/*
 * The warnings the filter window gathers while it loads a profile (written from its callers: a
 * saved category or parameter the document lacks); the window shows them once and clears them.
 */
using System.Collections.ObjectModel;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.OneFilter
{
    internal sealed class ReportCollector
    {
        internal static ReportCollector Instance { get; } = new ReportCollector();

        public ObservableCollection<Report> Reports { get; } = new ObservableCollection<Report>();
    }
}
