/*
 * Defines one row of the results table for each view: its name, its view type and a description.
 * Each field carries a ReportAttribute with a text key, a number and a star unit taken from WPF
 * data grid lengths.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.HideInViews.Reports
{
    public class HideInViewsReport : Report
    {
        [ReportAttribute("Common-ViewName", 2, DataGridLengthUnitType.Star, false, false)]
        public string ViewName { get; set; }

        [ReportAttribute("Common-ViewType", 1, DataGridLengthUnitType.Star, false, false)]
        public string ViewTypeName { get; set; }

        [ReportAttribute("Common-Description", 3, DataGridLengthUnitType.Star, false, false)]
        public string Description { get; set; }
    }
}
