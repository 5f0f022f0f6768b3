/*
 * Shows a list of reports whose base folder comes from the cached project folder, and fits its
 * window to the screen on creation. Its export writes every report row to an "Issues" sheet in a
 * uniquely named workbook.
 */
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.SheetGen.Data;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.CommonModels;
using AlneNex.One.Commons.Constants;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.TemplateTransfer;

public class ReportViewModel : BaseReportsViewModel
{
    public ReportViewModel(List<Report> reports) : base(reports,Cache.ProjectInfoRecord.ProjectFolder)
    {
        WindowsService.TryToFitWindow(this);
    }

    public override void ExportToExcel()
    {
        // The file name is built from the active file name plus the update-report suffix label,
        // and the first argument is passed empty.
        var targetPath = FileAndFolderHelper.GenerateUniqueFileName(
            "", DocumentAccessProvider.Instance.ActiveFileName, Labels.ExportUpdateReportSuffix);

        // Export runs only when the name generator returns a non-blank path.
        if (!string.IsNullOrWhiteSpace(targetPath))
        {
            var exported = ExcelExporter.ExportReports(
                Reports.ToList(), this.GetColNames(), targetPath, @"Issues");
        }
    }
}
