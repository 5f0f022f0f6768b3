/*
 * Small helpers the sheet and view manager call on their models, on text and on Revit objects:
 * state tests, the name and number pieces of built names, sheet deletion results, transactions
 * that report instead of throwing, and the title blocks of a sheet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Enums;
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen;

/// <summary>
/// What a transaction helper does with an exception thrown inside it.
/// </summary>
public enum ErrorActions
{
    Ignore,
    Throw
}

public static class SheetGenExtensions
{
    public static bool IsModified(this UpdateStates state) =>
        state == UpdateStates.Modified || state == UpdateStates.NameModified || state == UpdateStates.NumberModified;

    public static bool IsPendingCreation(this UpdateStates state) =>
        state == UpdateStates.ToAdd || state == UpdateStates.ToDuplicate;

    public static bool IsCreated(this UpdateStates state) => state.IsPendingCreation();

    public static string GetName(this ISheetModel sheet) => sheet.Name;

    public static string GetNumber(this ISheetModel sheet) => sheet.SheetNumber;

    /// <summary>
    /// The placeholder a sheet row comes from, or the row itself when it is a placeholder.
    /// </summary>
    public static PlaceholderSheet GetPlaceholderSheet(this ISheetModel sheet) => sheet switch
    {
        PlaceholderSheet placeholder => placeholder,
        _ => null
    };

    /// <summary>
    /// The row's own value of the parameter when it holds one, else the value of the element's
    /// parameter of that id or name.
    /// </summary>
    public static string GetValueFromParameters(this ISheetModel sheet, Element el, SelectionParameter parameter, List<Parameter> rvtParameters)
    {
        var model = sheet.Parameters?.FirstOrDefault(p => p.Parameter != null && p.Parameter.Equals(parameter));
        if (model?.Value?.StringValue is { } text)
            return model.Value.DisplayValue ?? text;

        var rvtParameter = rvtParameters?.FirstOrDefault(p => parameter.ParameterId != -1
                ? p.Id.Value == parameter.ParameterId
                : p.Definition?.Name == parameter.Name);
        return rvtParameter == null ? string.Empty : rvtParameter.AsValueString() ?? rvtParameter.AsString() ?? string.Empty;
    }

    /// <summary>
    /// The result of a deletion that did not happen: failed with the error, or failed with no
    /// message when the sheet was not found.
    /// </summary>
    public static SheetDeletionResult ToDeletionResult(this ISheetModel sheet) =>
        SheetDeletionResult.Failed(sheet, string.Empty);

    /// <summary>
    /// A successful state gives a success with the given warnings; any other state a failure.
    /// </summary>
    public static SheetDeletionResult ToDeletionResult(this ISheetModel sheet, string message, ReportStates state)
    {
        if (state == ReportStates.Successful)
        {
            var ok = SheetDeletionResult.Ok(sheet);
            ok.Error = message;
            return ok;
        }

        return SheetDeletionResult.Failed(sheet, message, state);
    }

    /// <summary>
    /// Gives the row a new name; returns whether the name changed.
    /// </summary>
    public static bool RenameTo(this ISheetModel sheet, string name, bool markModified)
    {
        if (string.IsNullOrEmpty(name) || sheet.Name == name)
            return false;
        sheet.Name = name;
        if (markModified && sheet.UpdateState == UpdateStates.Updated)
            sheet.UpdateState = UpdateStates.NameModified;
        return true;
    }

    /// <summary>
    /// Adds the item unless the list holds it already.
    /// </summary>
    public static void SafeAdd<T>(this IList<T> list, T item)
    {
        if (!list.Contains(item))
            list.Add(item);
    }

    public static void SafeRemove<T>(this IList<T> list, T item)
    {
        if (list.Contains(item))
            list.Remove(item);
    }

    public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

    public static bool ContainsIgnoreCase(this string text, string value) =>
        text != null && value != null && text.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0;

    /// <summary>
    /// The text followed by the delimiter.
    /// </summary>
    public static string ConcatSpace(this string text, string delimiter) => text + delimiter;

    public static string RemoveChars(this string text, char[] chars) =>
        new(text.Where(c => !chars.Contains(c)).ToArray());

    public static long getLongValue(this ElementId id) => id.Value;

    public static bool IsBuiltInCategory(this ElementId id, BuiltInCategory category) => id.Value == (long)category;

    public static ElementId ToElementId(this long id) => new(id);

    public static Element GetElementOrNull(this Document document, long id) =>
        id <= 0 ? null : document.GetElement(new ElementId(id));

    /// <summary>
    /// Runs the action in its own transaction; an exception rolls it back and goes to onError.
    /// </summary>
    public static bool TryRunWithTransaction(this Document document, string name, Action action, Action<Exception> onError)
    {
        using var transaction = new Transaction(document, name);
        try
        {
            transaction.Start();
            action();
            return transaction.Commit() == TransactionStatus.Committed;
        }
        catch (Exception ex)
        {
            if (transaction.GetStatus() == TransactionStatus.Started)
                transaction.RollBack();
            onError?.Invoke(ex);
            return false;
        }
    }

    /// <summary>
    /// Runs the action in a transaction that uses the failure preprocessor; an exception rolls it
    /// back and goes to onError. Returns the transaction's final status.
    /// </summary>
    public static TransactionStatus Transaction_Start(this Document document, string name, IFailuresPreprocessor preprocessor, Action action, Action<Exception> onError)
    {
        using var transaction = new Transaction(document, name);
        try
        {
            var options = transaction.GetFailureHandlingOptions();
            options.SetFailuresPreprocessor(preprocessor);
            transaction.SetFailureHandlingOptions(options);
            transaction.Start();
            action();
            return transaction.Commit();
        }
        catch (Exception ex)
        {
            if (transaction.GetStatus() == TransactionStatus.Started)
                transaction.RollBack();
            onError?.Invoke(ex);
            return transaction.GetStatus();
        }
    }

    /// <summary>
    /// Runs the action in its own transaction; with Ignore an exception rolls it back and false is
    /// returned.
    /// </summary>
    public static bool ExecuteTransaction(this Document document, Action action, ErrorActions onError)
    {
        return document.TryRunWithTransaction(nameof(ExecuteTransaction), action, ex =>
        {
            if (onError == ErrorActions.Throw)
                throw ex;
        });
    }

    public static List<FamilyInstance> FindTitleBlocks(this ViewSheet sheet) =>
        new FilteredElementCollector(sheet.Document, sheet.Id)
            .OfCategory(BuiltInCategory.OST_TitleBlocks)
            .OfType<FamilyInstance>()
            .ToList();

    public static string GetValueString(this Parameter parameter, CultureInfo culture) =>
        parameter.StorageType switch
        {
            StorageType.String => parameter.AsString(),
            StorageType.ElementId => parameter.AsValueString(),
            StorageType.Integer => parameter.AsValueString() ?? parameter.AsInteger().ToString(culture),
            StorageType.Double => parameter.AsValueString() ?? parameter.AsDouble().ToString(culture),
            _ => parameter.AsValueString()
        };

    /// <summary>
    /// A parameter the user cannot see in the properties of the element.
    /// </summary>
    public static bool IsHidden(this Parameter parameter) =>
        parameter.Definition is InternalDefinition { Visible: false };

    public static bool IsVisible(this Parameter parameter) => !parameter.IsHidden();

    /// <summary>
    /// View kinds that can take a view template.
    /// </summary>
    public static bool SupportsViewTemplate(this ViewType viewType) => viewType switch
    {
        ViewType.DrawingSheet or ViewType.Schedule or ViewType.ColumnSchedule or ViewType.PanelSchedule
            or ViewType.Legend or ViewType.ProjectBrowser or ViewType.SystemBrowser or ViewType.Internal
            or ViewType.Undefined or ViewType.Report or ViewType.CostReport or ViewType.LoadsReport
            or ViewType.PresureLossReport => false,
        _ => true
    };

    public static XYZ ViewCenterPointOnSheet(this Viewport viewport) => viewport.GetBoxCenter();

    /// <summary>
    /// The id of the view when it is a sheet, else null.
    /// </summary>
    public static ElementId GetSheetId(this View view) => (view as ViewSheet)?.Id;
}
