/*
 * Backs the results window: it sets the window width and exports the rows to a spreadsheet. The
 * path is requested through PathValidation, starting from the stored file name. The export stops
 * quietly when no path comes back or when writing fails. On success it offers to open the
 * containing folder.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Extensions;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using Support;

namespace AlneNex.One.HideInViews.Reports
{
    public class ReportsViewModel : BaseReportsViewModel
    {
        private readonly string excelFileName;

        public ReportsViewModel(List<Report> reports, System.Type type, string excelFileName, int width = 800) : base(reports, type)
        {
            Width = width;
            this.excelFileName = excelFileName;
        }

        public override void ExportToExcel()
        {
            var path = PathValidation.GetValidFolderPath(string.Empty, excelFileName, ZqHolder.Value);
            // A null or empty path ends the export with nothing written.
            if (string.IsNullOrEmpty(path))
                return;

            // The rows go to a sheet named "Issues". A false return ends the export without
            // showing the folder dialog.
            if (!SyncfusionExcel.ExportWarnings(Reports.ToList(), Columns, path, "Issues"))
                return;

            new ExportFinished(path).ShowDialog();
        }
    }
}
