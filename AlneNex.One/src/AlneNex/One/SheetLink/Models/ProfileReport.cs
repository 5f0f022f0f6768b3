/*
 * A line of the report shown after a profile is loaded: what could not be restored and why.
 */
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetLink.Models
{
    public class ProfileReport : Report
    {
        [Report("Report-Title", 1d, DataGridLengthUnitType.Star)]
        public string Title { get; set; }

        [Report("Report-Description", 2d, DataGridLengthUnitType.Star)]
        public string Info { get; set; }
    }
}
