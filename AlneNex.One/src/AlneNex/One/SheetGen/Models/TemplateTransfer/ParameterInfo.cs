/*
 * One view template setting offered for transfer between views: its parameter id and name, whether
 * the user selected it and whether the template controls it, and where it was found invalid.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen;

/// <summary>
/// Holds the types of the view template transfer.
/// </summary>
public static class TemplateTransfer
{
public class ParameterInfo : ModelBase
{
    private bool _isSelected;
    private bool _isControlled;

    public ParameterInfo()
    {
    }

    public ParameterInfo(string name, TargetViewInformation targetViewInformation)
    {
        Name = name;
        TargetViewInformation = targetViewInformation;
    }

    public string Name { get; set; }

    public ElementId Id { get; set; }

    public string ViewType { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool IsControlled
    {
        get => _isControlled;
        set => SetProperty(ref _isControlled, value);
    }

    public bool IsValid { get; set; } = true;

    public TargetViewInformation TargetViewInformation { get; set; }
}
}
