/*
 * A report row for a parameter that could not be handled, giving the parameter's name and the
 * warning text.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Models;
using System.Windows.Controls;

namespace AlneNex.One.ReOrdering.Core.Models.Reports
{
    public class FailedParameterReport : Report
    {
        #region Browsable Properties

        /// <summary>
        /// The name column has a fixed width of 250 pixels, and the message column below takes the
        /// remaining star-sized space.
        /// </summary>
        [ReportAttribute("Report-ParameterName", 250, DataGridLengthUnitType.Pixel)]
        public string ParameterName { get; set; }

        [ReportAttribute("Report-Message", 1, DataGridLengthUnitType.Star)]
        public string Warning { get; set; }

        #endregion
    }
}
