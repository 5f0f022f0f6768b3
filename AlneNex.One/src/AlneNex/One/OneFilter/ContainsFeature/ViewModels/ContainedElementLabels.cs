/*
 * Writes the contains tab's rows to a file the user picks (written from its callers): the reports
 * window saves its error rows through Create, the tab exports the elements of its containers
 * through Export. The flags pick the output as the tab's export actions do: false, false an Excel
 * workbook, true, false a CSV file (the Google Drive upload, false, true, is not written here: it
 * saves the workbook too).
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using AlneNex.One.OneFilter.ContainsFeature.Models;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

internal static class ContainedElementLabels
{
    private static readonly string[] ReportColumns = { "Name", "Element Id", "Category", "Error" };

    internal static void Create(Document doc, IEnumerable<Report> reports, bool csv, bool googleDrive)
    {
        var rows = reports.Select(r => new[] { r.Name, r.ElementId.ToString(), r.Category, r.ErrorMessage });
        var dialog = new SaveFileDialog { FileName = doc.Title, Filter = csv ? "CSV|*.csv" : "Excel|*.xlsx" };
        if (dialog.ShowDialog() == true)
            Write(dialog.FileName, ReportColumns, rows, csv);
    }

    private static readonly string[] ContainerColumns = { "Container", "Category", "Family", "Type", "Element Id" };

    internal static void Export(Document doc, IEnumerable<ElementsContainer> containers, bool csv, bool googleDrive)
    {
        var rows = containers.SelectMany(c => c.ContainedElements.Select(e => new[]
            { c.ContainerElementName ?? c.ContainerElement?.Name, c.CategoryName, c.FamilyName, c.TypeName, e.ElementId.ToString() }));
        var dialog = new SaveFileDialog { FileName = doc.Title, Filter = csv ? "CSV|*.csv" : "Excel|*.xlsx" };
        if (dialog.ShowDialog() == true)
            Write(dialog.FileName, ContainerColumns, rows, csv);
    }

    internal static void Write(string path, string[] columns, IEnumerable<string[]> rows, bool csv)
    {
        var all = new[] { columns }.Concat(rows).ToList();
        if (csv)
        {
            File.WriteAllLines(path, all.Select(r => string.Join(",", r.Select(v => $"\"{v?.Replace("\"", "\"\"")}\""))));
            return;
        }
        using var engine = new ExcelEngine();
        var workbook = engine.Excel.Workbooks.Create(1);
        var sheet = workbook.Worksheets[0];
        for (var i = 0; i < all.Count; i++)
            for (var j = 0; j < all[i].Length; j++)
                sheet.Range[i + 1, j + 1].Text = all[i][j];
        workbook.SaveAs(path);
    }
}
