/*
 * Carries results and messages between the sheet dialogs and the code that acts on them. Dialog
 * types are tied to a window type only by a generic constraint and store no window. Selection
 * results pair the chosen sheets with a count to create, and ProgressUpdate pairs a percentage
 * with a message. ReportsResult bundles failure reports with success and delete flags, and
 * WarningReport adds a single message column.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.Commons.Attributes;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
namespace Support;

internal class DialogHostBase<TWindow> where TWindow : Window
{
    public DialogHostBase()
    {
    }
}

internal class SheetsNewHost : DialogHostBase<SheetsNew>
{
    public SheetsNewHost()
    {
    }
}

internal class DialogResultBase<TWindow> where TWindow : Window
{
    public DialogResultBase(bool dialogResult)
    {
        DialogResult = dialogResult;
    }

    public bool DialogResult { get; }
}

internal class ParametersDialogResult : DialogResultBase<SheetsParameters>
{
    public ParametersDialogResult(bool dialogResult, ParametersScope scope) : base(dialogResult)
    {
        Scope = scope;
    }

    public ParametersScope Scope { get; }
}

internal class SheetSelectionBase<T> where T : ISheetModel
{
    public SheetSelectionBase(IList<T> selectedSheets, int numberToCreate)
    {
        SelectedSheets = selectedSheets;
        NumberToCreate = numberToCreate;
    }

    public IList<T> SelectedSheets { get; }
    public int NumberToCreate { get; }
}

internal class PlaceholderSelection : SheetSelectionBase<PlaceholderSheet>
{
    public PlaceholderSelection(IList<PlaceholderSheet> selectedSheets, int numberToCreate) : base(selectedSheets, numberToCreate)
    {
    }
}

internal class ProgressUpdate
{
    public ProgressUpdate(int percent, string message)
    {
        Percent = percent;
        Message = message;
    }

    public int Percent { get; }
    public string Message { get; }
}

internal class ReportsResult
{
    /// <summary>
    /// isDelete defaults to false, so callers that are not deleting can leave it out.
    /// </summary>
    public ReportsResult(ICollection<FailedSheetReport> reports, bool isSuccess, bool isDelete = false)
    {
        Reports = reports;
        IsSuccess = isSuccess;
        IsDelete = isDelete;
    }

    public ICollection<FailedSheetReport> Reports { get; }
    public bool IsSuccess { get; }
    public bool IsDelete { get; }
}

internal class WarningReport : SheetGenReport
{
    private string _warning;

    /// <summary>
    /// The width of 1 with the Star unit makes this column take all remaining grid width.
    /// </summary>
    [Report("Report-Message", 1, DataGridLengthUnitType.Star)]
    public string Warning
    {
        get => _warning;
        set => _warning = value;
    }
}
