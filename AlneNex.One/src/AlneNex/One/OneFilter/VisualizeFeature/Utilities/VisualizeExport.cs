/*
 * The colour tab's export (written from its caller, the tab's export drop-down): the given rows as
 * one line each (category, family, type, parameter value, element count) under a header line,
 * written (as the Contains tab writes its lists) to an Excel workbook or a CSV file the user picks, or
 * to a workbook in a temporary folder uploaded to the root of the user's Google Drive.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services.GoogleDrive;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using Support;

namespace AlneNex.One.OneFilter.VisualizeFeature
{
    internal static class VisualizeExport
    {
        private static readonly string[] Columns = { "Category", "Family", "Type", "Value", "Count" };

        internal static void ExportToExcelWorkbook(this Document document, IEnumerable<ElementsCollection> rows, bool csv, bool googleDrive)
        {
            var lines = rows.Select(r => new[] { r.CategoryName, r.FamilyName, r.TypeName, r.ParameterValue, r.InstanceCount.ToString() });
            var fileName = string.Concat((document.Title ?? string.Empty).Split(Path.GetInvalidFileNameChars()));

            string path;
            if (googleDrive && !csv)
            {
                path = Path.Combine(Path.GetTempPath(), $"{fileName}.xlsx");
            }
            else
            {
                var dialog = csv
                    ? new Microsoft.Win32.SaveFileDialog { FileName = $"{fileName}.csv", Filter = "CSV (*.csv)|*.csv" }
                    : new Microsoft.Win32.SaveFileDialog { FileName = $"{fileName}.xlsx", Filter = "Excel (*.xlsx)|*.xlsx" };
                if (dialog.ShowDialog() != true)
                    return;
                path = dialog.FileName;
            }

            ContainedElementLabels.Write(path, Columns, lines, csv);

            if (googleDrive && !csv)
                GoogleDriveManager.Upload(new PluginInfo { Name = "OneFilter", Logger = Log.Instance }, path, null, true, GoogleDriveManager.WorkbookMimeType);
        }
    }
}
