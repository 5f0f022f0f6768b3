/*
 * A report row that records a problem with one element by its category, its id as text and a
 * message; every new row starts in the Warning state.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.Core.Models.Reports
{
    public class ReportInfo : Report
    {
        #region Constructor

        public ReportInfo()
        {
            // Every new row starts as a warning, and callers can raise or lower the state
            // afterwards.
            ReportState = ReportStates.Warning;

        }

        #endregion

        #region Browsable Properties

        [ReportAttribute("Report-Category", 1, DataGridLengthUnitType.Star)]
        public string Category { get; set; }

        [ReportAttribute("Report-ElementId", 80, DataGridLengthUnitType.Pixel)]
        public string ElementId { get; set; }

        /// <summary>
        /// The 1.5 star weight makes the message column one and a half times as wide as the
        /// category column.
        /// </summary>
        [ReportAttribute("Report-Message", 1.5, DataGridLengthUnitType.Star)]
        public string Message { get; set; }

        #endregion
    }
}
