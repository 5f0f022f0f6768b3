/*
 * Exports the reports to Excel in two guarded steps: a workbook target is obtained, then the
 * flattened reports are written to an "Issues" sheet, and the file opens only if both succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.ParaManager.ViewModels
{
    public partial class ReportsViewModel : BaseReportsViewModel
    {
        /// <summary>
        /// Defaults the report type to ParaReport; both constructors set its column width to 800.
        /// </summary>
        public ReportsViewModel(List<Report> reports) : base(reports, typeof(ParaReport))
        {
            this.SetColumnWidth<ParaReport>(800);
        }

        public ReportsViewModel(List<Report> reports, Type type) : base(reports, type)
        {
            this.SetColumnWidth<ParaReport>(800);
        }

        public override void ExportToExcel()
        {
            string path = ExcelStringExportWrapper.GetFilePathToSave();
            var result = ExcelStringExportWrapper.ExportWithSfDataGrid("Excel Files(.xlsx) | *.xlsx | Excel 2010(.xls) | *.xls", path);
            // A null or blank result stops the export, so nothing is written or opened.
            if (result.IsNullOrWhiteSpace() == false)
            {
                if (RawExcelStringExportWrapper.ExportAssertions(this.GetReportsFlat().ToList(), this.Exporter, result, "Issues"))
                {
                    this.OpenFile(result.GetFilePath());
                }
            }
        }
    }
}
