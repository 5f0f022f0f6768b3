/*
 * Exports the held reports to a spreadsheet and highlights the reported elements in the active
 * model. Export first resolves a destination path from the document name and opens a viewer window
 * only when the export call reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.ReOrdering.Core;
using AlneNex.One.ReOrdering.Core.Models.Reports;
using AlneNex.One.ReOrdering.UI.Windows;
using Support;
namespace AlneNex.One.ReOrdering.Core.ViewModels;
public class ReportsViewModel : BaseReportsViewModel, IShowElements
{
    public ReportsViewModel(List<Report> reports, Type type, int width = 1005) : base(reports, type){
        Width = width;
    }
    public override void ExportToExcel()
    {
        var docName = PathValidation.GetValidFileName(AppState.ActiveUIDocument);
        var destPath = PathValidation.GetValidFolderPath("", docName, ZqHolder.Value);
        // A null or empty path ends the export before anything is written.
        if (string.IsNullOrEmpty(destPath)) return;
        if (SyncfusionExcel.ExportWarnings(Reports.ToList(), ReportColumn.GetColumns(ItemType), destPath, "Issues"))
            new ExportFinished { FilePath = destPath }.ShowDialog();
    }
    public void ShowHighlightedItems(List<Report> selectedItems)
    {
        try
        {
            // Cast throws if any selected item is not a ReportInfo; the catch below logs it and
            // nothing is highlighted.
            var reportInfos = selectedItems.Cast<ReportInfo>().ToList();
            var elementsIds = reportInfos.Select(a => new ElementId(long.Parse(a.ElementId))).ToList();
            AppState.ActiveUIDocument.Selection.SetElementIds(elementsIds);
            AppState.ActiveUIDocument.ShowElements(elementsIds);
        }
        catch (Exception e)
        {
            ReOrderingManager.Logger.Error(e);

        }
    }
}
