/*
 * Shared state of a sheet row: ids, number and name with the values the document last held, check
 * state and update state, and the parameter values shown in the grid. Editing the name or number of
 * a row that matches the document marks it NameModified or NumberModified.
 */
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen;

public abstract class SheetModelBase : ModelBase, ISheetModel
{
    private string _sheetNumber;
    private string _name;
    private bool _selected;
    private bool _isVisible = true;
    private UpdateStates _updateState;

    public long SheetId { get; set; }

    public long TemplateSheetId { get; set; }

    /// <summary>
    /// The sheet id as the document held it when the row was read or created.
    /// </summary>
    public long OriginalId { get; set; }

    public string SheetNumber
    {
        get => _sheetNumber;
        set
        {
            if (SetProperty(ref _sheetNumber, value) && UpdateState == UpdateStates.Updated && OriginalNumber != null && value != OriginalNumber)
                UpdateState = UpdateStates.NumberModified;
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            if (SetProperty(ref _name, value) && UpdateState == UpdateStates.Updated && OriginalName != null && value != OriginalName)
                UpdateState = UpdateStates.NameModified;
        }
    }

    /// <summary>
    /// Name and number as the document last held them.
    /// </summary>
    public string OriginalName { get; set; }

    public string OriginalNumber { get; set; }

    public string CommittedNumber { get; set; }

    public string TempSheetNumberHolder { get; set; }

    public bool Selected
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    /// <summary>
    /// False hides an unchanged row from the grid unless trashed rows are shown.
    /// </summary>
    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    public UpdateStates UpdateState
    {
        get => _updateState;
        set
        {
            var previous = _updateState;
            if (SetProperty(ref _updateState, value))
                PreviousStatus = previous;
        }
    }

    public UpdateStates PreviousStatus { get; set; }

    public List<ParameterModel> Parameters { get; set; } = new();

    /// <summary>
    /// Set by the sheet factory on a row it has just created in the document.
    /// </summary>
    public bool WasFreshlyCreated { get; set; }

    /// <summary>
    /// Takes the current name and number as the document's, after they were written there.
    /// </summary>
    public void AcceptChanges()
    {
        OriginalName = Name;
        OriginalNumber = SheetNumber;
        CommittedNumber = SheetNumber;
    }

    public string OriginalNameIfModified() => Name != OriginalName ? OriginalName : null;

    public string OriginalNumberIfModified() => SheetNumber != OriginalNumber ? OriginalNumber : null;

    /// <summary>
    /// The row's value of the given parameter, by built-in id or name; project information values
    /// are looked for among the project information models only.
    /// </summary>
    public ParameterModel FindParameter(SelectionParameter parameter, bool isProjectInformation)
    {
        return Parameters.FirstOrDefault(p => p.Parameter != null
                                              && (p is ProjectInformationParameterModel) == isProjectInformation
                                              && p.Parameter.Equals(parameter));
    }

    public void AddParameter(ParameterModel parameter)
    {
        Parameters.Add(parameter);
    }
}
