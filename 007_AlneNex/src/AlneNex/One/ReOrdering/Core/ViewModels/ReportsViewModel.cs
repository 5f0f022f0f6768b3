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
using AlneNex.One.ReOrdering.Core.Models.Reports;
using Support;
namespace AlneNex.One.ReOrdering.Core.ViewModels;
public class ReportsViewModel : BaseReportsViewModel, IShowElements
{
    public ReportsViewModel(List<Report> reports, Type type, int width = 1005) : base(reports, type){
        SetButtonWidth(width);
    }
    public override void ExportToExcel()
    {
        var docName = PathValidation.GetValidFileName(UIService.GetUIDocument());
        var destPath = PathValidation.GetValidFolderPath("", docName, ZqHolder.Value);
        // A null or empty path ends the export before anything is written.
        if (destPath.IsNullOrEmpty()) return;
        if (UpdateItemExcel.Export(Reports.ToList(), ItemType, destPath, "Issues"))
            new OpenExcelFileWindow(destPath).ShowDialog();
    }
    public void ShowHighlightedItems(List<Report> selectedItems)
    {
        try
        {
            // Cast throws if any selected item is not a ReportInfo; the catch below logs it and
            // nothing is highlighted.
            var reportInfos = selectedItems.Cast<ReportInfo>().ToList();
            var elementsIds = reportInfos.Select(a => a.ElementId.ToElementId()).ToList();
            DirectShapeColorChanger.HighLightInRevit(UIService.GetUIDocument().Document, elementsIds);
        }
        catch (Exception e)
        {
            LogService.LogError(Assembly.GetExecutingAssembly(), e);
        }
    }
}
