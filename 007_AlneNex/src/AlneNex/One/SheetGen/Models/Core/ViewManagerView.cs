/*
 * A view of the document as the view manager lists it: the view, its name and type as shown, the
 * parameter values of the grid's columns, and its update state.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.SheetGen;

public class ViewManagerView : ModelBase
{
    private string _viewName;
    private bool _isChecked;
    private bool _isVisible = true;
    private UpdateStates _currentState;

    public ViewManagerView()
    {
    }

    public ViewManagerView(View view)
    {
        View = view;
        ViewId = view.Id.Value;
        _viewName = view.Name;
        OriginalViewName = view.Name;
        ViewType = view.ViewType;
        IsTemplate = view.IsTemplate;
    }

    public View View { get; set; }

    /// <summary>
    /// The element the grid's parameter values are read from: the view itself.
    /// </summary>
    public Element ParameterSource => View;

    public long ViewId { get; set; } = -1;

    public string ViewName
    {
        get => _viewName;
        set => SetProperty(ref _viewName, value);
    }

    /// <summary>
    /// The name the document holds.
    /// </summary>
    public string OriginalViewName { get; set; }

    public ViewType ViewType { get; set; }

    public string ViewTypeString => ViewType.ToString();

    public bool IsTemplate { get; set; }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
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
