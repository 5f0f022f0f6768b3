/*
 * The Excel round trip of the edit tab: the rows are written to a workbook (or a CSV file) with
 * their type id, category, family name and type name, and a workbook edited by the user is read
 * back into the rows as new family and type names. On import a line is ignored when its id is not
 * among the rows or its category was changed. UpdateFamilies is the health tab's export of its rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.LanguageDictionary;
using Syncfusion.XlsIO;

namespace Support
{
    internal static class FamilyTypeReports
    {
        /// <summary>
        /// Asks where to save and writes the rows there.
        /// </summary>
        public static void ExportToExcel(Document doc, List<FamilyTypeInfo> rows, bool csv)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = doc.Title,
                Filter = csv ? "CSV (*.csv)|*.csv" : "Excel (*.xlsx)|*.xlsx"
            };
            if (dialog.ShowDialog() == true)
                Write(dialog.FileName, rows, csv);
        }

        /// <summary>
        /// Asks for the workbook and reads it into the rows.
        /// </summary>
        public static void ImportFromExcel(List<FamilyTypeInfo> rows, List<FamilyTypeInfo> originalFamilyTypes,
            List<FamilyTypeInfo> allFamilyTypes, List<FamilyTypeInfo> currentFamilyTypes)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" };
            if (dialog.ShowDialog() == true)
                Read(dialog.FileName, rows, originalFamilyTypes, allFamilyTypes, currentFamilyTypes);
        }

        /// <summary>
        /// The health tab's Excel export (its footer's export button): the checked rows to a workbook.
        /// </summary>
        public static void UpdateFamilies(Document doc, List<FamilyTypeInfo> rows) => ExportToExcel(doc, rows, false);

        internal static void Write(string path, List<FamilyTypeInfo> rows, bool csv)
        {
            var lines = new List<string[]> { new[] { "Id", LangDictFR.Category, LangDictFR.FamilyName, LangDictFR.TypeName } };
            lines.AddRange(rows.Select(r => new[] { r.ElementID.ToString(), r.Category?.Name ?? "", r.FamilyInfo.Name, r.TypeName }));
            if (csv)
            {
                File.WriteAllLines(path, lines.Select(l => string.Join(",", l.Select(v => "\"" + v.Replace("\"", "\"\"") + "\""))));
                return;
            }
            using (var engine = new ExcelEngine())
            {
                IWorkbook workbook = engine.Excel.Workbooks.Create(1);
                IWorksheet sheet = workbook.Worksheets[0];
                for (int i = 0; i < lines.Count; i++)
                    for (int j = 0; j < lines[i].Length; j++)
                        sheet.Range[i + 1, j + 1].Text = lines[i][j];
                workbook.SaveAs(path);
                workbook.Close();
            }
        }

        /// <summary>
        /// Each line renames through the row's own rename rules, so the clash checks of the edit
        /// tab apply to imported names as well.
        /// </summary>
        internal static void Read(string path, List<FamilyTypeInfo> rows, List<FamilyTypeInfo> originalFamilyTypes,
            List<FamilyTypeInfo> allFamilyTypes, List<FamilyTypeInfo> currentFamilyTypes)
        {
            using (var engine = new ExcelEngine())
            {
                IWorkbook workbook = engine.Excel.Workbooks.Open(path);
                IWorksheet sheet = workbook.Worksheets[0];
                for (int line = 2; !string.IsNullOrEmpty(sheet.Range[line, 1].Text); line++)
                {
                    if (!long.TryParse(sheet.Range[line, 1].Text, out long id)) continue;
                    var row = rows.FirstOrDefault(r => r.ElementID == id && (r.Category?.Name ?? "") == sheet.Range[line, 2].Text);
                    if (row == null) continue;
                    string familyName = sheet.Range[line, 3].Text, typeName = sheet.Range[line, 4].Text;
                    if (familyName != row.FamilyInfo.Name)
                        row.ChangeFamilyName("", familyName, NameModificationWays.UseNewValue, originalFamilyTypes, allFamilyTypes, currentFamilyTypes);
                    if (typeName != row.TypeName)
                        row.ChangeTypeName("", typeName, NameModificationWays.UseNewValue, originalFamilyTypes, allFamilyTypes, currentFamilyTypes);
                }
                workbook.Close();
            }
        }
    }
}
