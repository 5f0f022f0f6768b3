/*
 * Makes, updates and deletes the Revit views of the links, inside the caller's transaction. A
 * drafting view (or a legend, copied from one the project has, since Revit makes legends no other
 * way) shows each cell's text as a text note at the cell's top left corner, typed by the cell's
 * font, and its borders as detail lines whose line style follows the border's weight; where two
 * cells share an edge the heavier border is drawn once. Positions scale with the view. A schedule
 * shows the cells in its header: text, font, colours (black on white for black-and-white links),
 * borders, merged blocks, column widths and row heights. Updating keeps the view (and its place
 * on sheets): data only replaces the texts and leaves the lines, sizes and styles; otherwise the
 * view is drawn again. A view whose kind changed is made anew. Each link that fails gets a report
 * row saying why; each text type or line style made gets a style report row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneNex.One.Commons.Models;
using AlneNex.One.Internationalized;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Models;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TGDatabaseLayer.Enums;
using AlneNex.One.TGDatabaseLayer.StyleMapping;
using Autodesk.Revit.DB;
using Support;
using Syncfusion.XlsIO;
using RevitColor = Autodesk.Revit.DB.Color;

namespace AlneNex.One.TGDatabaseLayer.TableGenManagers
{
    public class TableViewManager
    {
        /// <summary>
        /// Gap between a cell's edges and its text, in paper feet (1/16 inch).
        /// </summary>
        private const double TextPadding = 1.0 / 16 / 12;

        private readonly Document _document;
        private readonly StyleMappingDto _mapping;
        private readonly Dictionary<string, TextNoteType> _textTypes = new Dictionary<string, TextNoteType>();
        private readonly Dictionary<BorderLinestyles, GraphicsStyle> _lineStyles = new Dictionary<BorderLinestyles, GraphicsStyle>();

        public TableViewManager(Document document, StyleMappingDto mapping)
        {
            _document = document;
            _mapping = mapping ?? StyleMappingDto.CreateDefault();
        }

        public List<Report> Reports { get; } = new List<Report>();

        public List<Report> StyleReports { get; } = new List<Report>();

        /// <summary>
        /// Runs the staged changes of the list: new and duplicated links are made, modified and
        /// out-of-date ones updated, trashed ones deleted and taken out of the list. A drawn link
        /// is in step with its view again (state None).
        /// </summary>
        public void Apply(IList<SelectedExcel> tables)
        {
            foreach (var table in tables.ToList())
            {
                switch (table.UpdateState)
                {
                    case UpdateStates.ToAdd:
                    case UpdateStates.ToDuplicate:
                        Create(table);
                        break;
                    case UpdateStates.Modified:
                    case UpdateStates.UpdatedWithOutOfDate:
                        Update(table, false);
                        break;
                    case UpdateStates.ToTrash:
                        Delete(table);
                        tables.Remove(table);
                        break;
                }
            }
        }

        public bool Create(SelectedExcel table)
        {
            var data = DatabaseManager.ReadTable(table, out var error);
            if (data == null) return Fail(table, error);
            if (((ViewType)table.ImportTypeId).ViewNamed(_document, table.ViewName) != null) return Fail(table, LangDictTG.ViewExists);

            var view = (TgViewType)table.ImportTypeId switch
            {
                TgViewType.Schedule => ViewSchedule.CreateSchedule(_document, ElementId.InvalidElementId),
                TgViewType.Legend => CopyLegend(),
                _ => CreateDrafting()
            };
            if (view == null)
                return Fail(table, table.ImportTypeId == (int)TgViewType.Legend ? TableGenStrings.NoLegendToCopy : TableGenStrings.NoDraftingViewType);

            table.ViewId = view.Id.Value;
            Draw(view, table, data, false);
            return true;
        }

        public bool Update(SelectedExcel table, bool dataOnly)
        {
            var view = _document.GetElement(new ElementId(table.ViewId)) as View;
            if (view == null)
                return table.ViewId < 0 ? Create(table) : Fail(table, LangDictTG.MsgViewNotFound);
            if ((int)view.ViewType != table.ImportTypeId)
            {
                if (((ViewType)table.ImportTypeId).ViewNamed(_document, table.ViewName) != null) return Fail(table, LangDictTG.ViewExists);
                _document.Delete(view.Id);
                return Create(table);
            }

            var data = DatabaseManager.ReadTable(table, out var error);
            if (data == null) return Fail(table, error);
            if (view.Name != table.ViewName && view.ViewType.ViewNamed(_document, table.ViewName) != null)
                return Fail(table, LangDictTG.ViewExists);

            Draw(view, table, data, dataOnly);
            return true;
        }

        public bool Delete(SelectedExcel table)
        {
            if (_document.GetElement(new ElementId(table.ViewId)) is View view)
                _document.Delete(view.Id);
            table.ViewId = -1;
            return true;
        }

        private bool Fail(SelectedExcel table, string message)
        {
            Reports.Add(new ReportInfo(table, message, table.FilePath));
            return false;
        }

        private View CreateDrafting()
        {
            var type = new FilteredElementCollector(_document).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .FirstOrDefault(t => t.ViewFamily == ViewFamily.Drafting);
            return type == null ? null : ViewDrafting.Create(_document, type.Id);
        }

        private View CopyLegend()
        {
            var legend = new FilteredElementCollector(_document).OfClass(typeof(View)).Cast<View>()
                .FirstOrDefault(v => v.ViewType == ViewType.Legend && !v.IsTemplate);
            return legend == null ? null : _document.GetElement(legend.Duplicate(ViewDuplicateOption.Duplicate)) as View;
        }

        private void Draw(View view, SelectedExcel table, ExcelTableData data, bool dataOnly)
        {
            view.Name = table.ViewName;
            if (view is ViewSchedule schedule)
            {
                schedule.Definition.ShowHeaders = !table.GenerateSuppressHeader;
                DrawSchedule(schedule, table, data, dataOnly);
            }
            else
            {
                view.Scale = Math.Max(1, table.ViewScale);
                view.DetailLevel = table.TableDetailLevel;
                view.Discipline = table.Discipline;
                DrawDetail(view, data, dataOnly);
            }

            table.XlNdaName = view.Name;
            table.UpdateState = UpdateStates.None;
            table.ActionType = ActionTypes.None;
            table.LastSynced = File.GetLastWriteTimeUtc(DatabaseManager.ResolvePath(table.FilePath));
        }

        private void DrawDetail(View view, ExcelTableData data, bool dataOnly)
        {
            var drawn = new FilteredElementCollector(_document).OwnedByView(view.Id)
                .Where(e => e is TextNote || !dataOnly && e is DetailCurve).Select(e => e.Id).ToList();
            if (drawn.Count > 0) _document.Delete(drawn);

            var scale = view.Scale;
            foreach (var annotation in Plan(data, dataOnly))
            {
                if (annotation.TypeName == InputTypes.Text)
                {
                    var type = TextType(data.Cell(annotation.RowIndex, annotation.ColumnIndex));
                    if (type == null) continue;
                    TextNote.Create(_document, view.Id, new XYZ(annotation.TextXPosition * scale, annotation.TextYPosition * scale, 0), annotation.Text, type.Id);
                }
                else
                {
                    var line = Line.CreateBound(new XYZ(annotation.Point1 * scale, annotation.Point2 * scale, 0), new XYZ(annotation.Point3 * scale, annotation.Point4 * scale, 0));
                    _document.Create.NewDetailCurve(view, line).LineStyle = LineStyle(annotation.CellBorderLineStyle);
                }
            }
        }

        /// <summary>
        /// What a detail view shows of the table, in paper feet from its top left corner (y grows
        /// upwards): one text per cell that has text and, unless data only, one line per bordered
        /// edge.
        /// </summary>
        internal static List<CellAnnotation> Plan(ExcelTableData data, bool textsOnly)
        {
            var annotations = new List<CellAnnotation>();
            var lines = new Dictionary<(double, double, double, double), CellAnnotation>();
            foreach (var cell in data.Cells)
            {
                double left = data.Left(cell.ColumnIndex), right = data.Left(cell.LastColumn + 1);
                double top = -data.Top(cell.RowIndex), bottom = -data.Top(cell.LastRow + 1);
                if (!string.IsNullOrEmpty(cell.Text))
                {
                    annotations.Add(new CellAnnotation
                    {
                        TypeName = InputTypes.Text, RowIndex = cell.RowIndex, ColumnIndex = cell.ColumnIndex, Text = cell.Text,
                        TextXPosition = left + TextPadding, TextYPosition = top - TextPadding, FontAlignment = (int)cell.HorizontalAlignment
                    });
                }

                if (textsOnly) continue;
                var borders = new BorderStyleSet
                {
                    OriginalTop = new ExcelLineStyleInfo { LineStyle = cell.Format.TopStyle, Color = cell.Format.TopColor },
                    OriginalRight = new ExcelLineStyleInfo { LineStyle = cell.Format.RightStyle, Color = cell.Format.RightColor },
                    OriginalBottom = new ExcelLineStyleInfo { LineStyle = cell.Format.BottomStyle, Color = cell.Format.BottomColor },
                    OriginalLeft = new ExcelLineStyleInfo { LineStyle = cell.Format.LeftStyle, Color = cell.Format.LeftColor }
                };
                borders.Top = borders.OriginalTop.Weight;
                borders.Right = borders.OriginalRight.Weight;
                borders.Bottom = borders.OriginalBottom.Weight;
                borders.Left = borders.OriginalLeft.Weight;
                AddLine(lines, cell, left, top, right, top, borders.Top, borders.OriginalTop);
                AddLine(lines, cell, right, top, right, bottom, borders.Right, borders.OriginalRight);
                AddLine(lines, cell, left, bottom, right, bottom, borders.Bottom, borders.OriginalBottom);
                AddLine(lines, cell, left, top, left, bottom, borders.Left, borders.OriginalLeft);
            }

            annotations.AddRange(lines.Values);
            return annotations;
        }

        private static void AddLine(Dictionary<(double, double, double, double), CellAnnotation> lines, ExcelCellData cell,
            double x1, double y1, double x2, double y2, BorderLinestyles weight, ExcelLineStyleInfo original)
        {
            if (weight == BorderLinestyles.None) return;
            var key = (Math.Round(x1, 6), Math.Round(y1, 6), Math.Round(x2, 6), Math.Round(y2, 6));
            if (lines.TryGetValue(key, out var drawn) && drawn.CellBorderLineStyle >= weight) return;
            lines[key] = new CellAnnotation
            {
                TypeName = InputTypes.Line, RowIndex = cell.RowIndex, ColumnIndex = cell.ColumnIndex,
                Point1 = x1, Point2 = y1, Point3 = x2, Point4 = y2, CellBorderLineStyle = weight, OriginalBorderLineStyle = original
            };
        }

        private void DrawSchedule(ViewSchedule schedule, SelectedExcel table, ExcelTableData data, bool dataOnly)
        {
            var section = schedule.GetTableData().GetSectionData(SectionType.Header);
            while (section.NumberOfColumns < data.ColumnCount) section.InsertColumn(section.NumberOfColumns);
            while (section.NumberOfRows < data.RowCount) section.InsertRow(section.NumberOfRows);
            while (section.NumberOfColumns > Math.Max(1, data.ColumnCount)) section.RemoveColumn(section.LastColumnNumber);
            while (section.NumberOfRows > Math.Max(1, data.RowCount)) section.RemoveRow(section.LastRowNumber);

            for (var row = 0; row < data.RowCount; row++)
                for (var column = 0; column < data.ColumnCount; column++)
                    section.SetCellText(row, column, data.Cell(row, column)?.Text ?? string.Empty);
            if (dataOnly) return;

            for (var column = 0; column < data.ColumnCount; column++) section.SetColumnWidth(column, data.ColumnWidths[column]);
            for (var row = 0; row < data.RowCount; row++) section.SetRowHeight(row, data.RowHeights[row]);
            var blackAndWhite = table.FormatOptions?.BlackAndWhite == true;
            foreach (var cell in data.Cells)
            {
                if (cell.Region != null)
                    section.MergeCells(new TableMergedCell(cell.Region.FirstRow, cell.Region.FirstColumn, cell.Region.LastRow, cell.Region.LastColumn));
                var style = section.GetTableCellStyle(cell.RowIndex, cell.ColumnIndex);
                style.FontName = cell.FontName;
                style.TextSize = cell.FontSize;
                style.IsFontBold = cell.Format.Bold == true;
                style.IsFontItalic = cell.Italic;
                style.TextColor = blackAndWhite || cell.Format.FontColor.IsEmpty ? new RevitColor(0, 0, 0) : ToRevit(cell.Format.FontColor);
                style.BackgroundColor = blackAndWhite || cell.Format.Fill.IsEmpty ? new RevitColor(255, 255, 255) : ToRevit(cell.Format.Fill);
                style.BorderTopLineStyle = LineStyleId(cell.Format.TopStyle);
                style.BorderBottomLineStyle = LineStyleId(cell.Format.BottomStyle);
                style.BorderLeftLineStyle = LineStyleId(cell.Format.LeftStyle);
                style.BorderRightLineStyle = LineStyleId(cell.Format.RightStyle);
                style.FontHorizontalAlignment = cell.HorizontalAlignment switch
                {
                    ExcelHAlign.HAlignCenter or ExcelHAlign.HAlignCenterAcrossSelection => HorizontalAlignmentStyle.Center,
                    ExcelHAlign.HAlignRight => HorizontalAlignmentStyle.Right,
                    _ => HorizontalAlignmentStyle.Left
                };
                style.SetCellStyleOverrideOptions(new TableCellStyleOverrideOptions
                {
                    Font = true, FontSize = true, Bold = true, Italics = true, FontColor = true, BackgroundColor = true, HorizontalAlignment = true,
                    BorderTopLineStyle = true, BorderBottomLineStyle = true, BorderLeftLineStyle = true, BorderRightLineStyle = true
                });
                section.SetCellStyle(cell.RowIndex, cell.ColumnIndex, style);
            }
        }

        private static RevitColor ToRevit(System.Drawing.Color color) => new RevitColor(color.R, color.G, color.B);

        private ElementId LineStyleId(ExcelLineStyle lineStyle)
        {
            var weight = new ExcelLineStyleInfo { LineStyle = lineStyle }.Weight;
            return weight == BorderLinestyles.None ? ElementId.InvalidElementId : LineStyle(weight)?.Id ?? ElementId.InvalidElementId;
        }

        /// <summary>
        /// The line style the mapping gives the weight; a sub-category of Lines is made for a name
        /// the project lacks.
        /// </summary>
        private GraphicsStyle LineStyle(BorderLinestyles weight)
        {
            if (_lineStyles.TryGetValue(weight, out var style)) return style;
            var name = _mapping.LineStyleFor(weight);
            var lines = Category.GetCategory(_document, BuiltInCategory.OST_Lines);
            var subcategory = lines.SubCategories.get_Item(name);
            if (subcategory == null)
            {
                subcategory = _document.Settings.Categories.NewSubcategory(lines, name);
                StyleReports.Add(new StyleCreationReport { StyleType = TableGenStrings.StyleTypeLine, StyleName = name, Status = TableGenStrings.StyleCreated });
            }

            return _lineStyles[weight] = subcategory.GetGraphicsStyle(GraphicsStyleType.Projection);
        }

        /// <summary>
        /// The text note type the mapping gives the cell's font; one is made (a copy of the
        /// project's first text type, with the font, size, bold and italic set) for a name the
        /// project lacks.
        /// </summary>
        private TextNoteType TextType(ExcelCellData cell)
        {
            var key = StyleMappingDto.FontKey(cell.FontName, cell.FontSize, cell.Format.Bold == true, cell.Italic);
            var name = _mapping.TextStyleFor(key);
            if (_textTypes.TryGetValue(name, out var type)) return type;
            var types = new FilteredElementCollector(_document).OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();
            type = types.FirstOrDefault(t => t.Name == name);
            if (type == null && types.Count > 0)
            {
                type = (TextNoteType)types[0].Duplicate(name);
                type.get_Parameter(BuiltInParameter.TEXT_FONT)?.Set(cell.FontName);
                type.get_Parameter(BuiltInParameter.TEXT_SIZE)?.Set(cell.FontSize / 72 / 12);
                type.get_Parameter(BuiltInParameter.TEXT_STYLE_BOLD)?.Set(cell.Format.Bold == true ? 1 : 0);
                type.get_Parameter(BuiltInParameter.TEXT_STYLE_ITALIC)?.Set(cell.Italic ? 1 : 0);
                StyleReports.Add(new StyleCreationReport { StyleType = TableGenStrings.StyleTypeText, StyleName = name, Status = TableGenStrings.StyleCreated });
            }
            else if (type == null)
            {
                StyleReports.Add(new StyleCreationReport { StyleType = TableGenStrings.StyleTypeText, StyleName = name, Status = TableGenStrings.NoTextNoteType, ReportState = Commons.Enums.ReportStates.Error });
            }

            return _textTypes[name] = type;
        }
    }

    internal static class ViewNameExtensions
    {
        /// <summary>
        /// The project's view of this kind with this name, if any (templates aside).
        /// </summary>
        internal static View ViewNamed(this ViewType viewType, Document document, string name) =>
            new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>()
                .FirstOrDefault(v => !v.IsTemplate && v.ViewType == viewType && v.Name == name);
    }
}
