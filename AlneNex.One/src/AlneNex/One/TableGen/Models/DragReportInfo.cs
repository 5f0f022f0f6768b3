/*
 * Report row with file path and message columns. Each ReportAttribute sets the header key and the
 * star width, and makes the message column wrap its text.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Attributes;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.TGDatabaseLayer;

namespace AlneNex.One.TableGen.Models
{
    public class DragReportInfo : Report
    {
        /// <summary>
        /// With 1.5 star here against 1 star for Message, the file path takes 1.5 / 2.5 = 60% of
        /// the width.
        /// </summary>
        [ReportAttribute(
            displayName: "TG-FilePath",
            width: 1.5,
            unitType: DataGridLengthUnitType.Star)]
        public string FilePath { get; set; }

        [ReportAttribute(
           displayName: "Report-Message",
           unitType: DataGridLengthUnitType.Star,
           width: 1,
           WrapText = true)]
        public string Message { get; set; }
    }
}
