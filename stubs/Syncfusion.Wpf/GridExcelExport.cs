// Stand-in for Syncfusion's SfDataGrid Excel export (outside library, not served): writes the grid's columns and items to a workbook through the XlsIO replacement.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.XlsIO;

namespace Syncfusion.UI.Xaml.Grid.Converter
{
    public class ExcelExportingOptions
    {
        public ExcelVersion ExcelVersion { get; set; } = ExcelVersion.Excel2013;
        public string WorksheetName { get; set; } = "Sheet1";
    }

    public static class GridExcelExportExtension
    {
        public static ExcelEngine ExportToExcel(this SfDataGrid grid, ExcelExportingOptions options) =>
            grid.ExportToExcel(grid.Items, options);

        /// <summary>
        /// Writes the visible columns' headers in row 1 and one row per item below, each cell the
        /// value at the column's binding path (or sort path). The workbook is the engine's first.
        /// </summary>
        public static ExcelEngine ExportToExcel(this SfDataGrid grid, IEnumerable view, ExcelExportingOptions options)
        {
            options ??= new ExcelExportingOptions();
            var engine = new ExcelEngine();
            engine.Excel.DefaultVersion = options.ExcelVersion;
            var sheet = engine.Excel.Workbooks.Create(new[] { options.WorksheetName }).Worksheets[0];
            var columns = grid.Columns.Where(c => c.Visibility == System.Windows.Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
            for (var c = 0; c < columns.Count; c++)
                sheet.Range[1, c + 1].Text = Convert.ToString(columns[c].Header);
            var row = 2;
            foreach (var item in view.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder))
            {
                for (var c = 0; c < columns.Count; c++)
                {
                    var value = ReadPath(item, PathOf(columns[c]));
                    if (value != null) sheet.Range[row, c + 1].Value2 = value;
                }
                row++;
            }
            return engine;
        }

        private static string PathOf(DataGridColumn column) =>
            (column as DataGridBoundColumn)?.Binding is Binding binding && binding.Path != null ? binding.Path.Path : column.SortMemberPath;

        private static object ReadPath(object item, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            foreach (var part in path.Split('.'))
            {
                if (item == null) return null;
                item = item.GetType().GetProperty(part)?.GetValue(item);
            }
            return item;
        }
    }
}
