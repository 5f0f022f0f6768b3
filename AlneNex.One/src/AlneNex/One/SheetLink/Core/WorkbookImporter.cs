/*
 * Reads an edited workbook back and writes its changes to the model. Read takes each sheet that
 * carries the tool's mapping (see WorkbookWriter), finds the element of each row by the UniqueId
 * in the hidden column and the parameter of each column by the key in the hidden row, and keeps
 * every cell whose text differs from the model's value as a change of that sheet. A damaged hidden
 * row, an element no longer in the model or a repeated row is reported instead. UpdateCategory
 * then writes the changes of one sheet in one transaction: a change to a parameter the element
 * lacks or the model does not let be written is refused and reported, the others are written and
 * reported as done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Syncfusion.XlsIO;
using AlneNex.One.Commons.Enums;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Core
{
    public class WorkbookImporter
    {
        public List<ReportInfo> Reports { get; } = new List<ReportInfo>();

        internal Support.SyncReport Summary { get; } = new Support.SyncReport();

        public List<CategoryCollection> Read(string filePath, Document document)
        {
            var result = new List<CategoryCollection>();
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Open(filePath);
                foreach (var sheet in workbook.Worksheets)
                {
                    if (sheet.Range[1, 1].Text != WorkbookWriter.Marker) continue;
                    var category = ReadSheet(sheet, document);
                    if (category != null) result.Add(category);
                }

                workbook.Close();
            }

            Summary.Sheets = result.Count;
            return result;
        }

        private CategoryCollection ReadSheet(IWorksheet sheet, Document document)
        {
            var lastRow = sheet.UsedRange.LastRow;
            var lastColumn = sheet.UsedRange.LastColumn;
            var columns = new List<(int Column, string Header, RevitParameter Parameter)>();
            for (var c = 2; c <= lastColumn; c++)
            {
                var key = sheet.Range[1, c].Text ?? string.Empty;
                var header = sheet.Range[2, c].Text;
                if (key.Length == 0 && string.IsNullOrEmpty(header)) continue;
                if (key.Length < 4 || (key[0] != 'I' && key[0] != 'T') || key[2] != ':' || "BSP".IndexOf(key[1]) < 0)
                {
                    Reports.Add(new ReportInfo(sheet.Name, string.Empty) { Description = LangDictSL.HiddenCellModified, CellNumber = CellName(1, c) });
                    return null;
                }

                columns.Add((c, header, new RevitParameter { Name = header, IsType = key[0] == 'T', Kind = key.Substring(1) }));
            }

            var category = new CategoryCollection { CategoryName = sheet.Name };
            var rows = new HashSet<string>();
            for (var r = 3; r <= lastRow; r++)
            {
                var uniqueId = sheet.Range[r, 1].Text;
                if (string.IsNullOrEmpty(uniqueId)) continue;
                if (!rows.Add(uniqueId))
                {
                    Reports.Add(new ReportInfo(sheet.Name, uniqueId) { Description = LangDictSL.DuplicateElementOnImport, CellNumber = CellName(r, 1) });
                    continue;
                }

                var element = document.GetElement(uniqueId);
                if (element == null)
                {
                    Reports.Add(new ReportInfo(sheet.Name, uniqueId) { Description = LangDictSL.ElementNotFound, CellNumber = CellName(r, 1) });
                    continue;
                }

                Summary.Elements++;
                foreach (var (column, header, parameter) in columns)
                {
                    var text = sheet.Range[r, column].Text ?? string.Empty;
                    var current = ExportSeries.ReadValue(parameter, element);
                    if (text == current) continue;
                    category.Changes.Add(new ChangedColumns
                    {
                        ColumnName = header,
                        Value = text,
                        CurrentValue = current,
                        Param = parameter.Find(element),
                        CellNumber = CellName(r, column),
                        IsType = parameter.IsType,
                        ElementId = element.Id.Value,
                    });
                }
            }

            Summary.Parameters += columns.Count;
            return category;
        }

        /// <summary>
        /// Writes the changes read for one sheet and reports each of them.
        /// </summary>
        public void UpdateCategory(CategoryCollection category, Document document)
        {
            if (category.Changes.Count == 0) return;
            var changed = new HashSet<long>();
            using (var transaction = new Transaction(document, "SheetLink " + category.CategoryName))
            {
                transaction.Start();
                foreach (var change in category.Changes)
                {
                    var written = false;
                    if (change.Param == null) change.Description = LangDictSL.PropertyNotFound;
                    else if (change.Param.IsReadOnly) change.Description = RevitPublicResources.ReadOnlyParameter;
                    else if (!(written = SetValue(change.Param, change.Value, document))) change.Description = RevitPublicResources.ValueNotWritten;
                    else change.Description = RevitPublicResources.ValueUpdated;

                    var report = new ReportInfo(category.CategoryName, change.ElementId.ToString(CultureInfo.InvariantCulture), change);
                    if (written)
                    {
                        report.ReportState = ReportStates.Successful;
                        changed.Add(change.ElementId);
                        Summary.ParameterValuesChanged++;
                    }

                    Reports.Add(report);
                }

                transaction.Commit();
            }

            Summary.ElementsChanged += changed.Count;
        }

        public UpdateStatus Status =>
            Reports.Count == 0 ? UpdateStatus.NoChanges
            : Reports.All(r => r.ReportState == ReportStates.Successful) ? UpdateStatus.Updated
            : Reports.Any(r => r.ReportState == ReportStates.Successful) ? UpdateStatus.PartiallyUpdated
            : UpdateStatus.Failed;

        /// <summary>
        /// Writes a value as the user typed it: text as it is, a number or a yes/no in the form
        /// Revit shows it, an element reference by the name of an element of the same kind.
        /// </summary>
        private static bool SetValue(Parameter parameter, string text, Document document)
        {
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    return parameter.Set(text);
                case StorageType.Integer:
                    if (parameter.Definition.GetDataType() == SpecTypeId.Boolean.YesNo)
                    {
                        if (string.Equals(text, "Yes", StringComparison.OrdinalIgnoreCase)) return parameter.Set(1);
                        if (string.Equals(text, "No", StringComparison.OrdinalIgnoreCase)) return parameter.Set(0);
                    }

                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var number) && parameter.Set(number);
                case StorageType.Double:
                    return parameter.SetValueString(text);
                case StorageType.ElementId:
                    if (string.IsNullOrEmpty(text)) return parameter.Set(ElementId.InvalidElementId);
                    var current = document.GetElement(parameter.AsElementId());
                    var target = current == null ? null : new FilteredElementCollector(document).OfClass(current.GetType())
                        .FirstOrDefault(e => e.Name == text);
                    return target != null && parameter.Set(target.Id);
                default:
                    return false;
            }
        }

        private static string CellName(int row, int column)
        {
            var name = string.Empty;
            for (var c = column; c > 0; c = (c - 1) / 26) name = (char)('A' + (c - 1) % 26) + name;
            return name + row.ToString(CultureInfo.InvariantCulture);
        }
    }
}
