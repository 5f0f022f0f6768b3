/*
 * Writes the selection tabs' checked element groups to a file the user picks (written from its
 * caller): one row per element with its group's category, family and type. The flags pick the output
 * as the tab's export actions do: false, false an Excel workbook, true, false a CSV file (the Google
 * Drive upload, false, true, is not written here: it saves the workbook too).
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Microsoft.Win32;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.Models
{
    internal static class ElementIdMapping
    {
        private static readonly string[] Columns = { "Category", "Family", "Type", "Element Id" };

        internal static void Export(Document doc, IEnumerable<ElementsCollection> collections, bool csv, bool googleDrive)
        {
            var rows = collections.SelectMany(c => c.Elements.Select(id => new[] { c.CategoryName, c.FamilyName, c.TypeName, id.Value.ToString() }));
            var dialog = new SaveFileDialog { FileName = doc.Title, Filter = csv ? "CSV|*.csv" : "Excel|*.xlsx" };
            if (dialog.ShowDialog() == true)
                ContainedElementLabels.Write(dialog.FileName, Columns, rows, csv);
        }
    }
}
