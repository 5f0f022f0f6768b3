/*
 * A line of the upload report: the table and what happened to it.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Morta.Model
{
    public class MortaReport : Report
    {
        public MortaReport(string table, string message, ReportStates state)
        {
            Table = table;
            Message = message;
            ReportState = state;
        }

        [Report("Report-Table", 1d, DataGridLengthUnitType.Star)]
        public string Table { get; set; }

        [Report("Report-Description", 2d, DataGridLengthUnitType.Star)]
        public string Message { get; set; }
    }
}
