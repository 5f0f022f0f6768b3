/*
 * Copies the hidden mapping sheet from a source workbook into a target workbook, naming it with
 * the base name plus a suffix. It does nothing when the source has no map or the target already
 * has one for that suffix, so repeated calls never overwrite. With a spreadsheet control, the
 * sheet is added and hidden through the control and its grid grown to fit; otherwise XlsIO creates
 * the hidden sheet directly.
 */
using AlneNex.One.Commons.Components.WpfControls.HelperClasses;
using AlneNex.One.Commons.Core;
using AlneNex.One.SheetLink.Core;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Utilities;
using System;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Spreadsheet;
using System.Linq;

namespace Support
{
	internal static partial class ExportSheetCopier
	{
		internal const string ExportSheetName = "ExportDtoMap";

		public static void CopyExportDtoMap(IWorkbook targetWorkbook, AlneNex.One.Commons.Models.Workbook sourceWorkbook, string suffix, SfSpreadsheet spreadsheetControl = null)
		{
			var sourceWs = GetExportDtoMapWorksheet(sourceWorkbook);
			if (sourceWs is null) return;
			var mapName = string.Concat(ExportSheetName, suffix);
			var targetWs = GetExportDtoMapWorksheet(targetWorkbook, suffix);
			if (targetWs != null) return;

			if (spreadsheetControl != null)
			{
				spreadsheetControl.AddSheet(mapName, targetWorkbook.Worksheets.Count - 1);
				targetWs = targetWorkbook.Worksheets[mapName];
				spreadsheetControl.HideSheet(targetWs.Name);
			}
			else
			{
				targetWs = targetWorkbook.Worksheets.Create(mapName);
				targetWs.Visibility = WorksheetVisibility.Hidden;
			}

			if (spreadsheetControl != null)
			{
				var rangesCount = targetWs.Cells.Count();

				// Grows the grid to the source range count plus five, so 40 ranges give 45 rows.
				if (rangesCount < sourceWs.Ranges.Count())
					spreadsheetControl.GridCollection[targetWs.Name].RowCount = sourceWs.Ranges.Count() + 5;
			}

			// Set Ranges Values
			foreach (AlneNex.One.Commons.Models.Range range in sourceWs.Ranges)
			{
				// Each value is written as text, and a null becomes an empty string.
				targetWs.Range[range.RowId, range.ColumnId].Value = Convert.ToString(range.Value) ?? string.Empty;
			}
		}
	}
}
