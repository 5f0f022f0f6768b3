/*
 * Wraps one Revit parameter, or a bare name and kind, as a bindable list row whose Name and
 * ParamType drive the search filter in SetValueViewModel; the Definition is kept so the chosen row
 * can be passed on for writing.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;

namespace AlneNex.One.OneFilter.ContainsFeature.ViewModels;

public class ParameterViewModel : ViewModelBase
{
    private string _name;
    private ParamType _type;
    private Definition _parameterDefinition;
    private bool _isProjectInfo;

    public ParameterViewModel(Parameter p, bool isProjInfo = false)
    {
        IsProjectInfo = isProjInfo;
        _parameterDefinition = p.Definition;
        _name = _parameterDefinition.Name;

        // Classification order: a shared parameter is Shared whatever its BuiltInParameter;
        // otherwise INVALID means Project and any other value means Built, so a project parameter
        // lands on Project.
        var bip = ((InternalDefinition)_parameterDefinition).BuiltInParameter;
        if (p.IsShared)
        {
            _type = ParamType.Shared;
            return;
        }

        _type = bip == BuiltInParameter.INVALID ? ParamType.Project : ParamType.Builtin;
    }
    /// <summary>
    /// Leaves ParameterDefinition null and IsProjectInfo false.
    /// </summary>
    public ParameterViewModel(string name, ParamType type)
    {
        _name = name;
        _type = type;
    }

    public string Name
    {
        get => _name;
        set
        {
            _name = value;
            OnPropertyChanged(() => Name);
        }
    }

    public Definition ParameterDefinition
    {
        get => _parameterDefinition;
        set
        {
            _parameterDefinition = value;
            OnPropertyChanged(() => ParameterDefinition);
        }
    }

    public bool IsProjectInfo
    {
        get => _isProjectInfo;
        set => _isProjectInfo = value;
    }

    public ParamType ParamType
    {
        get => _type;
        set
        {
            _type = value;
            OnPropertyChanged(() => ParamType);
        }
    }
}
