/*
 * The tool's data: the project's links and style mapping, kept as JSON text in an extensible
 * storage entity on the project information (so they travel with the model), and the workbooks
 * they read. LoadNamedRegions lists a workbook's worksheets, each with its used range (the empty
 * entry) and the named ranges on it. ReadTable reads a link's cells with their text, font, fill,
 * borders, merged blocks and sizes, or says why it cannot (no file, file in use, no such
 * worksheet or range). A link's path may be relative: it resolves against ProjectFolder, the
 * folder of the open project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Stuff;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;
using Support;
using Syncfusion.XlsIO;

namespace AlneNex.One.TGDatabaseLayer
{
    public static class DatabaseManager
    {
        private static readonly Guid SchemaGuid = new Guid("3f6b2a8e-5c1d-4e0f-9a7b-0d2c4e6f8a15");
        private const string TablesField = "Tables";
        private const string StyleMappingField = "StyleMapping";

        /// <summary>
        /// The folder relative workbook paths start from; null while the project is unsaved.
        /// </summary>
        public static string ProjectFolder { get; set; }

        public static string ResolvePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || Path.IsPathRooted(path) || string.IsNullOrEmpty(ProjectFolder))
                return path;
            return Path.GetFullPath(Path.Combine(ProjectFolder, path));
        }

        /// <summary>
        /// The path as seen from the project's folder, or the absolute path of a relative one.
        /// </summary>
        public static string TogglePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || string.IsNullOrEmpty(ProjectFolder)) return path;
            return Path.IsPathRooted(path) ? Path.GetRelativePath(ProjectFolder, path) : ResolvePath(path);
        }

        private static Schema GetSchema()
        {
            var schema = Schema.Lookup(SchemaGuid);
            if (schema != null) return schema;
            var builder = new SchemaBuilder(SchemaGuid);
            builder.SetSchemaName("AlneNexTableGen");
            builder.SetVendorId("AlneNex");
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.AddSimpleField(TablesField, typeof(string));
            builder.AddSimpleField(StyleMappingField, typeof(string));
            return builder.Finish();
        }

        public static List<SelectedExcel> LoadTables(Document document)
        {
            var json = Read(document, TablesField);
            return string.IsNullOrEmpty(json) ? new List<SelectedExcel>() : JsonConvert.DeserializeObject<List<SelectedExcel>>(json);
        }

        public static string LoadStyleMapping(Document document) => Read(document, StyleMappingField);

        /// <summary>
        /// The stored text, or null when the project has stored none.
        /// </summary>
        private static string Read(Document document, string field)
        {
            var entity = document.ProjectInformation.GetEntity(GetSchema());
            return entity.IsValid() ? entity.Get<string>(field) : null;
        }

        /// <summary>
        /// Stores the links and the style mapping; the document must be in a transaction.
        /// </summary>
        public static void Save(Document document, IEnumerable<SelectedExcel> tables, string styleMapping)
        {
            var entity = new Entity(GetSchema());
            entity.Set(TablesField, JsonConvert.SerializeObject(tables.ToList()));
            entity.Set(StyleMappingField, styleMapping ?? string.Empty);
            document.ProjectInformation.SetEntity(entity);
        }

        public static Dictionary<string, List<NamedRangeInfo>> LoadNamedRegions(string filePath)
        {
            var regions = new Dictionary<string, List<NamedRangeInfo>>();
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.OpenReadOnly(ResolvePath(filePath));
                foreach (var sheet in workbook.Worksheets)
                    regions[sheet.Name] = new List<NamedRangeInfo> { new NamedRangeInfo { DisplayName = Constants.EMPTY, RangeType = RangeTypes.UsedRange } };
                foreach (var name in workbook.Names)
                {
                    var range = name.RefersToRange;
                    if (range == null || !regions.TryGetValue(range.Worksheet.Name, out var ranges)) continue;
                    ranges.Add(new NamedRangeInfo
                    {
                        IsBuiltIn = name.Name.StartsWith("_xlnm.", StringComparison.Ordinal),
                        DisplayName = name.Name,
                        ConfigData = name.Value,
                        RangeType = RangeTypes.NamedRange
                    });
                }
            }

            Common.TempExcelNameRngCache = regions;
            return regions;
        }

        internal static ExcelTableData ReadTable(SelectedExcel link, out string error)
        {
            error = null;
            var path = ResolvePath(link.FilePath);
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
            {
                error = LangDictTG.PathNotFound;
                return null;
            }

            using var engine = new ExcelEngine();
            IWorkbook workbook;
            try
            {
                workbook = engine.Excel.Workbooks.OpenReadOnly(path);
            }
            catch (IOException)
            {
                error = LangDictTG.CannotOpenFile;
                return null;
            }

            var sheet = workbook.Worksheets[link.XlWorkSheetName ?? string.Empty];
            var rangeName = link.XlNamedRange?.RangeName ?? Constants.EMPTY;
            var range = sheet == null ? null
                : rangeName == Constants.EMPTY ? sheet.UsedRange
                : workbook.Names[link.XlNamedRange.Name]?.RefersToRange;
            if (range == null || range.Worksheet.Name != sheet.Name)
            {
                error = LangDictTG.SelectedWorksheetRegionNotFound;
                return null;
            }

            return Read(range);
        }

        private static ExcelTableData Read(IRange range)
        {
            var table = new ExcelTableData
            {
                SheetName = range.Worksheet.Name,
                Address = range.Address,
                ColumnWidths = Enumerable.Range(range.Column, range.LastColumn - range.Column + 1)
                    .Select(c => (range[range.Row, c].ColumnWidth * 7 + 5) / 96 / 12).ToArray(),
                RowHeights = Enumerable.Range(range.Row, range.LastRow - range.Row + 1)
                    .Select(r => range[r, range.Column].RowHeight / 72 / 12).ToArray()
            };

            var covered = new HashSet<(int, int)>();
            for (var row = range.Row; row <= range.LastRow; row++)
            {
                for (var column = range.Column; column <= range.LastColumn; column++)
                {
                    if (covered.Contains((row, column))) continue;
                    var cell = range[row, column];
                    var last = cell;
                    var data = new ExcelCellData { RowIndex = row - range.Row, ColumnIndex = column - range.Column, Text = cell.DisplayText };
                    if (cell.IsMerged && cell.MergeArea is { } area && area.Row == row && area.Column == column)
                    {
                        var lastRow = Math.Min(area.LastRow, range.LastRow);
                        var lastColumn = Math.Min(area.LastColumn, range.LastColumn);
                        data.Region = new CellRegion { FirstRow = data.RowIndex, FirstColumn = data.ColumnIndex, LastRow = lastRow - range.Row, LastColumn = lastColumn - range.Column };
                        for (var r = row; r <= lastRow; r++)
                            for (var c = column; c <= lastColumn; c++)
                                covered.Add((r, c));
                        last = range[lastRow, lastColumn];
                    }

                    var style = cell.CellStyle;
                    data.FontName = style.Font.FontName;
                    data.FontSize = style.Font.Size;
                    data.Italic = style.Font.Italic;
                    data.HorizontalAlignment = style.HorizontalAlignment;
                    data.Format = new CellFormat
                    {
                        // An unfilled cell reads as white, which is drawn as no fill.
                        Fill = style.Color.ToArgb() == System.Drawing.Color.White.ToArgb() ? System.Drawing.Color.Empty : style.Color,
                        FontColor = style.Font.RGBColor,
                        Bold = style.Font.Bold,
                        TopStyle = style.Borders[ExcelBordersIndex.EdgeTop].LineStyle,
                        TopColor = style.Borders[ExcelBordersIndex.EdgeTop].ColorRGB,
                        LeftStyle = style.Borders[ExcelBordersIndex.EdgeLeft].LineStyle,
                        LeftColor = style.Borders[ExcelBordersIndex.EdgeLeft].ColorRGB,
                        BottomStyle = last.CellStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle,
                        BottomColor = last.CellStyle.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB,
                        RightStyle = last.CellStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle,
                        RightColor = last.CellStyle.Borders[ExcelBordersIndex.EdgeRight].ColorRGB
                    };
                    table.Cells.Add(data);
                }
            }

            return table;
        }
    }
}
