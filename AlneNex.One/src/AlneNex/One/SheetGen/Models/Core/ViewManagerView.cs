/*
 * A view of the document as the view manager lists it: the view, its name and type as shown, the
 * parameter values of the grid's columns, and its update state. A copy proposed for duplication
 * keeps the id of the view it copies until the document has made it.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen;

public class ViewManagerView : ModelBase
{
    private string _viewName;
    private bool _isChecked;
    private bool _isVisible = true;
    private bool _hasAssociate;
    private int _associatedViews;
    private UpdateStates _currentState;

    public ViewManagerView()
    {
    }

    public ViewManagerView(View view)
    {
        View = view;
        Id = view.Id.Value;
        MainViewId = view.Id;
        _viewName = view.Name;
        OriginalViewName = view.Name;
        ViewType = view.ViewType;
        IsTemplate = view.IsTemplate;
        Discipline = view.Discipline;
        AssignedViewTemplate = view.ViewTemplateId;
    }

    public View View { get; set; }

    /// <summary>
    /// The element the grid's parameter values are read from: the view itself.
    /// </summary>
    public Element ParameterSource => View;

    public long Id { get; set; } = -1;

    /// <summary>
    /// The document view the row stands for; a proposed copy keeps the id of the view it copies.
    /// </summary>
    public ElementId MainViewId { get; set; } = ElementId.InvalidElementId;

    public string ViewName
    {
        get => _viewName;
        set => SetProperty(ref _viewName, value);
    }

    /// <summary>
    /// The name the document holds.
    /// </summary>
    public string OriginalViewName { get; set; }

    /// <summary>
    /// The name a proposed copy was given from its source's name, before it was numbered.
    /// </summary>
    public string NewViewName { get; set; }

    public ViewType ViewType { get; set; }

    public string ViewTypeString => ViewType.ToString();

    public string ViewTypeName => ViewType.ToString();

    public ViewDiscipline Discipline { get; set; }

    public bool IsTemplate { get; set; }

    /// <summary>
    /// The view template the view uses.
    /// </summary>
    public ElementId AssignedViewTemplate { get; set; } = ElementId.InvalidElementId;

    public ViewDuplicateOption ViewDuplicateOptionType { get; set; } = ViewDuplicateOption.Duplicate;

    /// <summary>
    /// Set when the name or a value was changed in the grid.
    /// </summary>
    public bool IsModified { get; set; }

    /// <summary>
    /// For a view template: some view uses it.
    /// </summary>
    public bool HasAssociate
    {
        get => _hasAssociate;
        set => SetProperty(ref _hasAssociate, value);
    }

    /// <summary>
    /// For a view template: how many views use it, which the grid colours it by.
    /// </summary>
    public int AssociatedViews
    {
        get => _associatedViews;
        private set => SetProperty(ref _associatedViews, value);
    }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            if (SetProperty(ref _isChecked, value))
                ViewSelectionNotifier.Notify();
        }
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    public UpdateStates CurrentState
    {
        get => _currentState;
        set => SetProperty(ref _currentState, value);
    }

    public List<ParameterModel> Parameters { get; set; } = new();

    public void SetColorByNum(int associatedViews)
    {
        AssociatedViews = associatedViews;
    }

    /// <summary>
    /// A new name typed or built for the view; a view as the document holds it becomes renamed.
    /// </summary>
    public void UpdateName(string name)
    {
        if (name == ViewName)
            return;
        ViewName = name;
        IsModified = true;
        if (CurrentState == UpdateStates.Updated)
            CurrentState = UpdateStates.NameModified;
    }

    /// <summary>
    /// The row's value of the given parameter, by built-in id or name; project information values
    /// are looked for among the project information models only.
    /// </summary>
    public ParameterModel GetParameter(SelectionParameter parameter, bool isProjectInformation)
    {
        return Parameters.FirstOrDefault(p => p.Parameter != null
                                              && (p is ProjectInformationParameterModel) == isProjectInformation
                                              && p.Parameter.Equals(parameter));
    }

    /// <summary>
    /// A value picked in the grid marks the view changed, so Apply writes it.
    /// </summary>
    public void AddParameter(ParameterModel parameter)
    {
        parameter.OnValueChanged = _ =>
        {
            IsModified = true;
            if (CurrentState == UpdateStates.Updated)
                CurrentState = UpdateStates.Modified;
        };
        Parameters.Add(parameter);
    }

    /// <summary>
    /// Writes the text into the row's value; true when the value changed.
    /// </summary>
    public bool SetParameterValue(ParameterModel parameter, string value)
    {
        if (parameter == null || !parameter.IsModifiable)
            return false;
        var before = parameter.Value?.StringValue;
        parameter.SetValue(value, this);
        var changed = before != parameter.Value?.StringValue;
        if (changed)
            IsModified = true;
        return changed;
    }

    /// <summary>
    /// Puts the row's values in the order of the grid's columns, so column i shows the value of
    /// the i-th used parameter; values of parameters no longer used follow them.
    /// </summary>
    public void PopulateViewParametersExternal(List<SelectionParameter> usedParameters)
    {
        var ordered = new List<ParameterModel>();
        foreach (var used in usedParameters)
        {
            var model = GetParameter(used, used.Type == SelectionParameterType.ProjectInformation);
            if (model != null)
                ordered.Add(model);
        }
        ordered.AddRange(Parameters.Except(ordered));
        Parameters = ordered;
    }

    /// <summary>
    /// A copy of the row with copies of its values, for a view proposed for duplication.
    /// </summary>
    public ViewManagerView Clone()
    {
        var copy = (ViewManagerView)MemberwiseClone();
        copy.Parameters = Parameters.Select(p =>
        {
            var model = p is ProjectInformationParameterModel ? new ProjectInformationParameterModel(p.Parameter) : new ParameterModel(p.Parameter);
            model.IsModifiable = p.IsModifiable;
            // A typed value is edited in place, so the copy gets its own; a value from a list is
            // that list's shared entry.
            if (p.Value != null)
                model.SetValue(p.Value.GetType() == typeof(ParameterStringValue) ? new ParameterStringValue { StringValue = p.Value.StringValue } : p.Value);
            return model;
        }).ToList();
        return copy;
    }

    /// <summary>
    /// Enable the grid's view template and scope box cells.
    /// </summary>
    public bool IsViewTemplateEnabled => IsViewTemplateControlEnabled();

    public bool IsScopeBoxEnabled => IsScopeBoxControlEnabled();

    /// <summary>
    /// Views that have a view template assigned take their template from it, unless the template
    /// leaves the view template parameter uncontrolled.
    /// </summary>
    public bool IsViewTemplateControlEnabled() => View == null || !IsTemplate;

    /// <summary>
    /// The scope box can be set when the template, if any, does not control it.
    /// </summary>
    public bool IsScopeBoxControlEnabled()
    {
        if (View == null || View.ViewTemplateId == ElementId.InvalidElementId)
            return true;
        var template = View.Document.GetElement(View.ViewTemplateId) as View;
        return template == null || !template.GetTemplateParameterIds().Contains(new ElementId((BuiltInParameter)(-1006964)));
    }
}
