/*
 * A parameter the user can pick for columns, names and numbers: a sheet, project information or
 * schedule parameter, or one of the built-in pieces (name, number, date, text, separator, counter).
 * A built-in Revit parameter is known by its negative id; a shared or project parameter by its name.
 */
using System;
using System.Globalization;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen;

[Serializable]
public class SelectionParameter : BaseParameter
{
    private bool _isChecked;
    private bool _isVisible;
    private string _displayName;

    public SelectionParameterType Type { get; set; } = SelectionParameterType.Sheet;

    /// <summary>
    /// The text shown for the parameter; the name when none is set.
    /// </summary>
    public string DisplayName
    {
        get => _displayName ?? Name;
        set
        {
            _displayName = value;
            Name ??= value;
        }
    }

    /// <summary>
    /// The built-in parameter id (negative), the parameter element id, or -1 when the parameter is
    /// known by name only.
    /// </summary>
    public long ParameterId { get; set; } = -1;

    public StorageType StorageType { get; set; } = StorageType.String;

    public bool ReadOnly { get; set; }

    public bool IsBoolean { get; set; }

    public bool IsHidden { get; set; }

    /// <summary>
    /// A view parameter rather than a sheet one (the view manager's columns).
    /// </summary>
    public bool IsViewParameter { get; set; }

    public bool IsSheetCollection { get; set; }

    public bool IsUsed { get; set; }

    /// <summary>
    /// The schedule a schedule parameter is read from.
    /// </summary>
    public string ScheduleName { get; set; }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    /// <summary>
    /// Shown as a grid column.
    /// </summary>
    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    public BuiltInParameter Builtin() => ParameterId < 0 && ParameterId != -1 ? (BuiltInParameter)ParameterId : BuiltInParameter.INVALID;

    public bool IsDesignOption() => Builtin() == (BuiltInParameter)(-1002067);

    public bool IsViewTemplate() => Builtin() == BuiltInParameter.VIEW_TEMPLATE;

    public bool IsScopeBox() => Builtin() == (BuiltInParameter)(-1006964);

    /// <summary>
    /// The title block column, which shows and changes the family type placed on the sheet.
    /// </summary>
    public bool IsTitleBlockBuiltIn() => ParameterTypeHelper.ParametersType(this) == ParameterDataType.TitleBlock;

    /// <summary>
    /// A parameter whose values are chosen from a list of elements (view template, scope box,
    /// title block, sheet collection) rather than typed.
    /// </summary>
    public bool IsPredefinedParameter()
    {
        var type = ParameterTypeHelper.ParametersType(this);
        return type == ParameterDataType.ViewTemplate || type == ParameterDataType.ScopeBox
               || type == ParameterDataType.TitleBlock || type == ParameterDataType.SheetCollection;
    }

    /// <summary>
    /// Today's date in the long date format, the value of a date piece of a built name.
    /// </summary>
    public string ToLongDate() => DateTime.Today.ToString("D", CultureInfo.CurrentCulture);

    public ParameterModel ToParameter() => new(this);

    public ProjectInformationParameterModel ToProjectParameter() => new(this);

    public override bool Equals(object obj) => obj is BaseParameter other && Equals(other);

    public override int GetHashCode() => Name?.GetHashCode() ?? 0;
}

/// <summary>
/// A revision field shown as a column of the revisions tab, or one revision of a sheet with its
/// selection.
/// </summary>
[Serializable]
public class RevisionParameter : BaseParameter
{
    private bool _isSelected;

    public RevisionParameterType Type { get; set; }

    public long RevisionId { get; set; } = -1;

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool IsHidden { get; set; }

    /// <summary>
    /// Added by the user in the columns dialog during this session.
    /// </summary>
    public bool Is_New { get; set; }
}
