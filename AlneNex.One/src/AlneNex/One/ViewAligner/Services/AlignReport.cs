/*
 * One row of the aligner's report: the view it is about, whether it failed or only warns, and
 * why. The unique id is kept for finding the view and is not shown.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.ViewAligner.Services
{
    public class AlignReport : Report
    {
        [ReportAttribute("Report-ElementName", 1, DataGridLengthUnitType.Star)]
        public string ElementName { get; set; }

        public string ElementUniqueId { get; set; }

        [ReportAttribute("Report-Status", 100, DataGridLengthUnitType.Pixel)]
        public override ReportStates ReportState
        {
            get => base.ReportState;
            set => base.ReportState = value;
        }

        [ReportAttribute("Report-ErrorMessage", 2, DataGridLengthUnitType.Star, WrapText = true)]
        public string Message { get; set; }
    }
}
