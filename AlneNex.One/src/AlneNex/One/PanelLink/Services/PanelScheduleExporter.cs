/*
 * Writes the panel schedules' equipment and circuit parameters to a workbook and syncs a changed
 * workbook back into the model. The workbook has two sheets named after the schedule sections:
 * Header, one row per panel with its equipment's parameters, and Body, one row per circuit of the
 * panels. The first row holds the parameter names; column A (hidden) keeps the element's id for
 * the way back and column B the panel schedule's name; the parameters follow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.PanelLink.Models;
using Support;
using Syncfusion.XlsIO;
using Panel = AlneNex.One.PanelLink.Models.Panel;

namespace AlneNex.One.PanelLink.Services
{
    public class PanelScheduleExporter
    {
        private const int IdColumn = 1;
        private const int PanelColumn = 2;
        private const int FirstParameterColumn = 3;

        private readonly Document _document;

        public PanelScheduleExporter(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// The model's panel schedules (templates left out), by name.
        /// </summary>
        public static List<Panel> CollectPanels(Document document)
        {
            return new FilteredElementCollector(document)
                .OfClass(typeof(PanelScheduleView))
                .Cast<PanelScheduleView>()
                .Where(view => !view.IsTemplate)
                .Select(view => new Panel { Name = view.Name, ScheduleId = view.Id, EquipmentId = view.GetPanel() })
                .OrderBy(panel => panel.Name)
                .ToList();
        }

        /// <summary>
        /// The circuits fed from the panel.
        /// </summary>
        public List<ElectricalSystem> GetCircuits(Panel panel)
        {
            return new FilteredElementCollector(_document)
                .OfClass(typeof(ElectricalSystem))
                .Cast<ElectricalSystem>()
                .Where(circuit => circuit.BaseEquipment?.Id == panel.EquipmentId)
                .ToList();
        }

        /// <summary>
        /// The parameters the panel's equipment and its circuits carry, one of each name, images
        /// left out (a cell shows no picture).
        /// </summary>
        public PanelParameters GetParameters(Panel panel)
        {
            var equipment = _document.GetElement(panel.EquipmentId);
            return new PanelParameters
            {
                EquipParameters = ToPanelParameters(equipment == null ? new List<Element>() : new List<Element> { equipment }),
                CircuitParams = ToPanelParameters(GetCircuits(panel)),
            };
        }

        public void Export(IEnumerable<Panel> panels, string path)
        {
            var selected = panels.ToList();
            var parameters = selected.Select(GetParameters).ToList();
            var equipColumns = ColumnNames(parameters.SelectMany(p => p.EquipParameters));
            var circuitColumns = ColumnNames(parameters.SelectMany(p => p.CircuitParams));

            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Create(new[] { ExcelType.Header.ToString(), ExcelType.Body.ToString() });
                var header = workbook.Worksheets[ExcelType.Header.ToString()];
                var body = workbook.Worksheets[ExcelType.Body.ToString()];
                WriteTitles(header, equipColumns);
                WriteTitles(body, circuitColumns);

                int headerRow = 2, bodyRow = 2;
                foreach (var panel in selected)
                {
                    var equipment = _document.GetElement(panel.EquipmentId);
                    if (equipment != null)
                        WriteRow(header, headerRow++, equipment, panel, equipColumns);
                    foreach (var circuit in GetCircuits(panel))
                        WriteRow(body, bodyRow++, circuit, panel, circuitColumns);
                }

                foreach (var sheet in new[] { header, body })
                {
                    sheet.UsedRange.AutofitColumns();
                    sheet.Range[1, IdColumn].ColumnWidth = 0;
                }

                workbook.SaveAs(path);
            }
        }

        /// <summary>
        /// The Header and Body sheets of the workbook, as text; other sheets are left out.
        /// </summary>
        public static List<ExcelSheetInfo> Read(string path)
        {
            var sheets = new List<ExcelSheetInfo>();
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Open(path);
                foreach (var sheet in workbook.Worksheets)
                {
                    if (!Enum.TryParse(sheet.Name, out ExcelType type)) continue;
                    var used = sheet.UsedRange;
                    var info = new ExcelSheetInfo { SheetName = sheet.Name, Type = type };
                    for (var column = 1; column <= used.LastColumn; column++)
                        info.Columns.Add(sheet.Range[1, column].Text ?? string.Empty);
                    for (var row = 2; row <= used.LastRow; row++)
                        info.Rows.Add(Enumerable.Range(1, used.LastColumn).Select(column => sheet.Range[row, column].Text ?? string.Empty).ToArray());
                    sheets.Add(info);
                }
            }

            return sheets;
        }

        /// <summary>
        /// Writes the values changed in the workbook back into the panels' equipment and circuits,
        /// in one transaction. A row of a panel or element the model doesn't have, or with its id
        /// cell changed, is reported and left; so is a value in a column the element has no
        /// parameter of. Read-only and image parameters are not written.
        /// </summary>
        public PanelSyncResult Sync(string path)
        {
            var result = new PanelSyncResult();
            var sheets = Read(path);
            var header = sheets.Find(sheet => sheet.Type == ExcelType.Header);
            var body = sheets.Find(SheetExportState.BodySheetFilters.DefaultBodySheetFilters.IsBodySheet);
            if (header == null || body == null)
            {
                result.Errors.Add(LangDictSL.HiddenCellModified);
                return result;
            }

            var panels = CollectPanels(_document).ToDictionary(PanelHelpers.PanelNameSelectors.DefaultPanelNameSelectors.SelectPanelName);
            using (var transaction = new Transaction(_document, "PanelLink"))
            {
                transaction.Start();
                foreach (var sheet in new[] { header, body })
                    foreach (var row in sheet.Rows.Where(r => r.Any(cell => cell.Length > 0)))
                        SyncRow(sheet, row, panels, result);

                if (result.Changed > 0)
                    transaction.Commit();
                else
                    transaction.RollBack();
            }

            return result;
        }

        private void SyncRow(ExcelSheetInfo sheet, string[] row, Dictionary<string, Panel> panels, PanelSyncResult result)
        {
            var panelName = row[PanelColumn - 1];
            if (!panels.TryGetValue(panelName, out var panel))
            {
                result.Errors.Add($"{panelName}: {LangDictSL.ElementNotFound}");
                return;
            }

            if (!long.TryParse(row[IdColumn - 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))
            {
                result.Errors.Add($"{panelName}: {LangDictSL.HiddenCellModified}");
                return;
            }

            var element = _document.GetElement(new ElementId(id));
            var ofPanel = sheet.Type == ExcelType.Header
                ? element != null && element.Id == panel.EquipmentId
                : (element as ElectricalSystem)?.BaseEquipment?.Id == panel.EquipmentId;
            if (!ofPanel)
            {
                result.Errors.Add($"{panelName} [{id}]: {LangDictSL.ElementNotFound}");
                return;
            }

            for (var column = FirstParameterColumn; column <= sheet.Columns.Count && column <= row.Length; column++)
            {
                var text = row[column - 1];
                var parameter = new PanelParameter { Name = sheet.Columns[column - 1] };
                parameter.Param = element.LookupParameter(parameter.Name);
                parameter.SetImageIndicator();
                if (parameter.ImageIndicator == 1)
                {
                    if (text.Length > 0)
                        result.Errors.Add($"{panelName} [{id}] {parameter.Name}: {LangDictSL.PropertyNotFound}");
                    continue;
                }

                if (parameter.ImageIndicator == 3 || parameter.Param.IsReadOnly || text == ValueText(parameter.Param))
                    continue;

                var set = parameter.Param.StorageType == StorageType.String
                    ? parameter.Param.Set(text)
                    : parameter.Param.SetValueString(text);
                if (set)
                    result.Changed++;
            }
        }

        private static List<PanelParameter> ToPanelParameters(IEnumerable<Element> elements)
        {
            var parameters = new List<PanelParameter>();
            foreach (var param in elements.SelectMany(element => element.GetOrderedParameters()))
            {
                if (parameters.Any(p => p.Name == param.Definition.Name)) continue;
                var parameter = new PanelParameter { Name = param.Definition.Name, Param = param };
                parameter.SetImageIndicator();
                if (parameter.ImageIndicator == 2)
                    parameters.Add(parameter);
            }

            return parameters;
        }

        private static List<string> ColumnNames(IEnumerable<PanelParameter> parameters) =>
            parameters.Select(p => p.Name).Distinct().ToList();

        private static void WriteTitles(IWorksheet sheet, List<string> columns)
        {
            sheet.Range[1, IdColumn].Text = "Id";
            sheet.Range[1, PanelColumn].Text = "Panel";
            for (var i = 0; i < columns.Count; i++)
                sheet.Range[1, FirstParameterColumn + i].Text = columns[i];
            sheet.Range[1, 1, 1, FirstParameterColumn + columns.Count - 1].CellStyle.Font.Bold = true;
        }

        private static void WriteRow(IWorksheet sheet, int row, Element element, Panel panel, List<string> columns)
        {
            sheet.Range[row, IdColumn].Text = element.Id.Value.ToString(CultureInfo.InvariantCulture);
            sheet.Range[row, PanelColumn].Text = panel.Name;
            for (var i = 0; i < columns.Count; i++)
            {
                var param = element.LookupParameter(columns[i]);
                if (param != null)
                    sheet.Range[row, FirstParameterColumn + i].Text = ValueText(param);
            }
        }

        /// <summary>
        /// A parameter's value as the schedule shows it: text as it is, other values formatted.
        /// </summary>
        private static string ValueText(Parameter param) =>
            (param.StorageType == StorageType.String ? param.AsString() : param.AsValueString()) ?? string.Empty;
    }

    /// <summary>
    /// What a sync did: the number of values written and the rows and cells it could not write.
    /// </summary>
    public class PanelSyncResult
    {
        public int Changed { get; set; }

        public List<string> Errors { get; } = new List<string>();
    }
}
