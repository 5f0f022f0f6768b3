/*
 * The schedules export as plain tables (the "database sheet" layout): the series prepared in the
 * export option are written without the mapping row and column, and the progress is told after
 * each sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.SheetLink.Core;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Helpers
{
    public static class ExportUtils
    {
        public static bool TryGetViewSchedulesSpreadsheet(UIApplication application, List<CategoryCollection> schedules, AddInId addInId,
            Document document, IExportOption exportOption, Action<int> showProgress)
        {
            var series = exportOption.ExcelSettings?.Series ?? new List<ExportSeries>();
            var settings = ExcelSettingsFactory.Create(series.Where(s => schedules.Any(c => c.Id == s.Category.Id)).ToList(), false, false);
            if (!WorkbookWriter.Write(settings, exportOption.FileLocation())) return false;
            for (var i = 1; i <= settings.Series.Count; i++) showProgress?.Invoke(i);
            return true;
        }
    }
}
