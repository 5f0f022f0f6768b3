/*
 * Report row that adds a Warning text column, marked through ReportAttribute with star-sized width
 * for the report grid.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using System.Windows.Controls;

namespace AlneNex.One.OneFilter.CommonLibrary.Models
{
    public class OFReport : Report
    {
        private string _warning;

        [ReportAttribute("Report-Message", 1, DataGridLengthUnitType.Star, false, false)]
        public string Warning
        {
            get =>  _warning;
            set => _warning = value;
        }

        public ReportStates State { get => ReportState; set => ReportState = value; }

        public string Message { get => Warning; set => Warning = value; }
    }
}
