/*
 * Helpers of the view manager's screen: the entries of its action combo boxes, its parameter
 * columns, the parameters and values it reads from views, the highlighting of the selected views
 * in the document, the selection notice that recounts the status line, the posting of a host
 * command, the report folders, and the Excel exchange of the views' names and values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Services;
using AlneNex.One.UIBehaviours.Models;
using Microsoft.Win32;
using Syncfusion.XlsIO;

namespace AlneNex.One.SheetGen;

/// <summary>
/// The view manager's action lists, each starting with its resting entry, and its grid columns.
/// </summary>
internal static class Functions
{
    public static IList<BatchAction> GetEximActions() => new List<BatchAction>
    {
        new(Labels.Excel, true),
        new(Resources.StringsCommon.ExportBtn),
        new(Resources.StringsCommon.ImportBtn)
    };

    public static IList<BatchAction> GetBatchActions() => new List<BatchAction>
    {
        new(Labels.Actions, true),
        new(Resources.StringsCommon.TrashView),
        new(Resources.StringsCommon.DuplicateView),
        new(Resources.StringsCommon.DuplicateWithDetailing),
        new(Resources.StringsCommon.DuplicateAslink)
    };

    /// <summary>
    /// The edit list; with templates it also reloads the view templates.
    /// </summary>
    public static IList<BatchAction> GetEditActions(bool withTemplates)
    {
        var actions = new List<BatchAction> { new(Labels.Edit, true), new(Resources.StringsCommon.ReLoadNames) };
        if (withTemplates)
            actions.Add(new BatchAction(Resources.StringsCommon.ReloadTemplates));
        return actions;
    }

    public static IList<BatchAction> GetTemplateBatchActions() => new List<BatchAction>
    {
        new(Labels.Actions, true),
        new(Resources.StringsCommon.TrashTemplate),
        new(Resources.StringsCommon.DuplicateTemplate)
    };

    public static IList<BatchAction> GetSaveSetOptions() => new List<BatchAction>
    {
        new(Labels.SheetSets, true),
        new(Resources.Enums.ViewSets.New),
        new(Resources.Enums.ViewSets.AddToSet)
    };

    /// <summary>
    /// A column whose cell picks the value among the cached values of the parameter's kind.
    /// </summary>
    public static Tuple<DataGridTemplateColumn, FrameworkElementFactory> ConstructInlineColumn(
        int index, SelectionParameter parameter, string itemsSourceKey, Window window, bool useValueChange, bool readOnly)
    {
        var (column, control) = DataGridColumnExtensions.CreateNewDataGridTemplateColumn(index, parameter, itemsSourceKey, window, useValueChange);
        column.IsReadOnly = readOnly;
        return Tuple.Create(column, control);
    }

    public static void UpdateInlineColumn(DataGridColumn column, int index, Window window, bool useValueChange, bool editable)
    {
        column.UpdateDataGridTextColumns(index, window, useValueChange);
        column.IsReadOnly = !editable;
    }

    public static DataGridTextColumn ConstructTextColumn(int index, SelectionParameter parameter, Window window, bool useValueChange, bool editable)
    {
        var column = (DataGridTextColumn)DataGridColumnExtensions.CreateNewDataGridTextColumn(index, parameter, window, useValueChange);
        column.IsReadOnly |= !editable;
        return column;
    }
}

/// <summary>
/// The name of the list of a parameter's values; empty for a typed parameter.
/// </summary>
internal static class ParameterCaptions
{
    public static string GetCaption(SelectionParameter parameter) => ParameterTypeHelper.ParametersType(parameter) switch
    {
        ParameterDataType.Bool => "BooleanValues",
        ParameterDataType.ViewDiscipline => "Disciplines",
        ParameterDataType.DetailLevel => "DetailLevels",
        ParameterDataType.ViewTemplate => "ViewTemplates",
        ParameterDataType.ScopeBox => "ScopeBoxes",
        _ => string.Empty
    };
}

internal static class ParameterCollector
{
    /// <summary>
    /// The element's parameters, with those of its type when asked; none for no element.
    /// </summary>
    public static List<Parameter> GetParameters(Element element, bool withTypeParameters)
    {
        var parameters = new List<Parameter>();
        if (element == null)
            return parameters;
        parameters.AddRange(element.Parameters.Cast<Parameter>());
        if (withTypeParameters && element.Document?.GetElement(element.GetTypeId()) is Element type)
            parameters.AddRange(type.Parameters.Cast<Parameter>());
        return parameters;
    }
}

internal static class ParameterValueReader
{
    /// <summary>
    /// The element's value of the parameter as text; null when the element lacks it.
    /// </summary>
    public static string GetValue(Element element, SelectionParameter parameter)
    {
        var revitParameter = new ParameterModel(parameter).Find(ParameterCollector.GetParameters(element, false));
        if (revitParameter == null)
            return null;
        return revitParameter.StorageType == StorageType.String
            ? revitParameter.AsString() ?? string.Empty
            : revitParameter.GetValueString(CultureInfo.CurrentCulture) ?? string.Empty;
    }
}

/// <summary>
/// Selects the highlighted rows' views in the document.
/// </summary>
internal static class ViewHighlighter
{
    public static void Highlight(IList<ViewManagerView> views)
    {
        var uiDocument = DocumentAccessProvider.Instance.CurrentUIDocument;
        if (uiDocument == null)
            return;
        uiDocument.Selection.SetElementIds(views.Where(v => v?.View != null).Select(v => v.View.Id).ToList());
    }
}

/// <summary>
/// Tells the view manager that a view was checked or unchecked, so its status line is recounted.
/// </summary>
internal static class ViewSelectionNotifier
{
    private static Action _onSelectionChanged;

    public static void Register(Action onSelectionChanged) => _onSelectionChanged = onSelectionChanged;

    public static void Notify() => _onSelectionChanged?.Invoke();
}

/// <summary>
/// Posts a host command; the callback runs once the host is idle again after it.
/// </summary>
internal static class CommandPoster
{
    public static bool PostCommand(PostableCommand command, Action onClosed)
    {
        var application = DocumentAccessProvider.Instance.Application;
        var commandId = RevitCommandId.LookupPostableCommandId(command);
        if (application == null || commandId == null || !application.CanPostCommand(commandId))
            return false;

        void OnIdling(object sender, IdlingEventArgs e)
        {
            application.Idling -= OnIdling;
            onClosed?.Invoke();
        }

        application.PostCommand(commandId);
        application.Idling += OnIdling;
        return true;
    }
}

internal static class WindowStatus
{
    /// <summary>
    /// A window that does not take input while a task runs.
    /// </summary>
    public static bool IsBusy(Window window) => window != null && !window.IsEnabled;
}

/// <summary>
/// The folders the view manager's reports are written to.
/// </summary>
internal static class ReportPaths
{
    private static string Root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlneNex", "SheetGen", "Reports");

    public static string ViewListReports => Path.Combine(Root, "ViewList");

    public static string ReportsArchive => Path.Combine(Root, "Archive");
}

/// <summary>
/// Writes the views to a workbook: id, name and type, then the values of the columns in use.
/// </summary>
internal static class ExcelExporter
{
    public const string WorksheetName = "Views";

    public static void Export(IList<ViewManagerView> views, IList<string> headers, Window owner)
    {
        var dialog = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx", FileName = WorksheetName };
        if (dialog.ShowDialog(owner) == true)
            Export(views, headers, dialog.FileName);
    }

    public static void Export(IList<ViewManagerView> views, IList<string> headers, string path)
    {
        var used = ParametersManagerService.Instance.SelectedParameters;
        using var engine = new ExcelEngine();
        var workbook = engine.Excel.Workbooks.Create(1);
        var worksheet = workbook.Worksheets[0];
        worksheet.Name = WorksheetName;
        for (int c = 0; c < headers.Count; c++)
            worksheet.Range[1, c + 1].Text = headers[c];
        for (int r = 0; r < views.Count; r++)
        {
            var view = views[r];
            worksheet.Range[r + 2, 1].Text = view.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[r + 2, 2].Text = view.ViewName ?? string.Empty;
            worksheet.Range[r + 2, 3].Text = view.ViewTypeName;
            for (int c = 0; c < used.Count; c++)
            {
                var model = view.GetParameter(used[c], used[c].Type == SelectionParameterType.ProjectInformation);
                worksheet.Range[r + 2, c + 4].Text = model?.Value?.StringValue ?? string.Empty;
            }
        }
        workbook.SaveAs(path);
        workbook.Close();
    }
}

/// <summary>
/// Reads a workbook written by the export back into the views: names, and the values of the
/// columns, which are put in use first when the grid does not show them yet. Project information
/// values, shared by all views, are handed back for the caller to settle.
/// </summary>
internal static class ExcelImporter
{
    public static void Import(IList<ViewManagerView> views, Action populateParameters, out Dictionary<ParameterModel, List<string>> projectValues)
    {
        projectValues = null;
        var dialog = new OpenFileDialog { Filter = "Excel (*.xlsx;*.xlsm)|*.xlsx;*.xlsm" };
        if (dialog.ShowDialog() == true)
            Import(dialog.FileName, views, populateParameters, out projectValues);
    }

    public static void Import(string path, IList<ViewManagerView> views, Action populateParameters, out Dictionary<ParameterModel, List<string>> projectValues)
    {
        projectValues = new Dictionary<ParameterModel, List<string>>();
        var service = ParametersManagerService.Instance;
        using var engine = new ExcelEngine();
        var workbook = engine.Excel.Workbooks.Open(path);
        var worksheet = workbook.Worksheets[0];
        int lastRow = worksheet.UsedRange.LastRow;
        int lastColumn = worksheet.UsedRange.LastColumn;

        var columns = new Dictionary<int, SelectionParameter>();
        for (int c = 4; c <= lastColumn; c++)
        {
            var parameter = service.AllViewParameters.FirstOrDefault(p => p.Name == worksheet.Range[1, c].Text);
            if (parameter != null)
                columns[c] = parameter;
        }
        var missing = columns.Values.Where(p => !service.SelectedParameters.Contains(p)).ToList();
        if (missing.Count > 0)
        {
            service.SelectedParameters = service.SelectedParameters.Concat(missing).ToList();
            service.AvailableParameters = service.AvailableParameters.Except(missing).ToList();
            populateParameters?.Invoke();
        }

        for (int r = 2; r <= lastRow; r++)
        {
            if (!long.TryParse(worksheet.Range[r, 1].Text, out var id))
                continue;
            var view = views.FirstOrDefault(v => v.Id == id && v.CurrentState != UpdateStates.ToDuplicate);
            if (view == null)
                continue;
            var name = worksheet.Range[r, 2].Text;
            if (!string.IsNullOrEmpty(name))
                view.UpdateName(name);
            foreach (var column in columns)
            {
                bool isProjectInformation = column.Value.Type == SelectionParameterType.ProjectInformation;
                var model = view.GetParameter(column.Value, isProjectInformation);
                var text = worksheet.Range[r, column.Key].Text ?? string.Empty;
                if (model == null)
                    continue;
                if (isProjectInformation)
                {
                    if (!projectValues.TryGetValue(model, out var values))
                        projectValues[model] = values = new List<string>();
                    values.Add(text);
                }
                else
                {
                    view.SetParameterValue(model, text);
                }
            }
        }
        workbook.Close();
    }
}
