/*
 * Report row with file path and message columns. Each ReportAttribute sets the header key and the
 * star width, keeps the column fixed and unsortable, and makes the message column wrap its text.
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
            name: "TG-FilePath",
            width: 1.5,
            widthUnit: DataGridLengthUnitType.Star,
            canUserResize: false,
            canUserSort: false)]
        public string FilePath { get; set; }

        [ReportAttribute(
           name: "Report-Message",
           widthUnit: DataGridLengthUnitType.Star,
           width: 1,
           canUserResize: false,
           canUserSort: false,
           WrapText = true)]
        public string Message { get; set; }
    }
}
