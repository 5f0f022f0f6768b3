/*
 * The rest of ReportsViewModel: the report rows' type, the width its constructors give the
 * columns, the rows as exported, opening the written file, and the workbook export its
 * ExportToExcel calls. Written from ReportsViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.ParaManager.Models;
using Syncfusion.XlsIO;

namespace AlneNex.One.ParaManager.ViewModels
{
    public partial class ReportsViewModel
    {
        /// <summary>The writer of the reports' workbook.</summary>
        public object Exporter => this;

        public void SetColumnWidth<T>(double width) => Width = width;

        public IEnumerable<Report> GetReportsFlat() => Reports;

        public void OpenFile(string path) => Support.ParameterTransferBase.FileTools.OpenFolder(path);
    }

    /// <summary>A ParaManager report row (a transfer report row).</summary>
    public class ParaReport : TransferReportInfo
    {
    }

    internal static class ExcelStringExportWrapper
    {
        internal static string GetFilePathToSave() => System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        /// <summary>The workbook path the user picks, starting in the given folder; empty when cancelled.</summary>
        internal static string ExportWithSfDataGrid(string filter, string folder) => Support.UiInteractions.GetFileNameToSave(filter.Replace(" ", string.Empty), folder);

        internal static string GetFilePath(this string path) => path;
    }

    internal static class RawExcelStringExportWrapper
    {
        /// <summary>Writes the reports (one column per report column) to a sheet of that name; false when the file could not be written.</summary>
        internal static bool ExportAssertions(List<Report> reports, object exporter, string path, string sheetName)
        {
            var columns = ((BaseReportsViewModelAccess)exporter).ReportColumns.Where(c => !c.SkipOnExport).ToList();
            try
            {
                using (var engine = new ExcelEngine())
                {
                    var workbook = engine.Excel.Workbooks.Create(new[] { sheetName });
                    var sheet = workbook.Worksheets[0];
                    for (int c = 0; c < columns.Count; c++)
                    {
                        sheet.Range[1, c + 1].Text = columns[c].Name;
                        for (int r = 0; r < reports.Count; r++)
                        {
                            sheet.Range[r + 2, c + 1].Text = columns[c].Property.GetValue(reports[r])?.ToString() ?? string.Empty;
                        }
                    }
                    workbook.SaveAs(path);
                }
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }
    }

    internal interface BaseReportsViewModelAccess
    {
        List<ReportColumn> ReportColumns { get; }
    }

    public partial class ReportsViewModel : BaseReportsViewModelAccess
    {
        List<ReportColumn> BaseReportsViewModelAccess.ReportColumns => Columns;
    }
}
