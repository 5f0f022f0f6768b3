/*
 * Wraps a saved Revit selection filter as a selectable list entry, built either from the element
 * itself or by looking one up by name. It resolves the element's stored ids into Elements, keeping
 * only active-view elements when that flag is set. Selecting it checks the element still exists,
 * fills Elements once and publishes a checked message on the shared event aggregator.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Support;
using AlneNex.One.OneFilter.CommonLibrary.Messaging;
using AlneNex.One.OneFilter.CommonLibrary.Models;
using AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels.Base;
using AlneNex.One.UIBehaviours.Extensions;

namespace AlneNex.One.OneFilter.SelectionsAndRuleFilters.ViewModels;

public class SavedSelectionItem : SelectionItem
{
    private readonly SelectionFilterElement _selectionElement;
    public SavedSelectionItem(UIDocument uidoc, SelectionFilterElement selection, bool isActiveView) : base(uidoc)
    {
        _selectionElement = selection;
        _activeViewEvaluation = isActiveView;
        Label = selection.Name;
        Tooltip = GetTooltip(selection.Id);
        IsSelected = false;
    }

    public SavedSelectionItem(UIDocument uidoc, SelectionInfo selection, bool isActiveView) : base(uidoc)
    {
        // Name matching is exact and case-sensitive, and the first match wins; with no match the
        // field ends up null.
        var element = new FilteredElementCollector(_document).OfClass(typeof(SelectionFilterElement))
            .FirstOrDefault(x => x.Name== selection.Name);
        _selectionElement = element as SelectionFilterElement;
        _activeViewEvaluation = isActiveView;
        Label = selection.Name;
        Tooltip = GetTooltip(selection);
        IsSelected = false;
    }
    public SelectionFilterElement SelectionElement => _selectionElement;
    public override void PopulateElements()
    {
        IEnumerable<Element> selectionElements;
        if (_activeViewEvaluation)
        {
            // Keeps only ids also found in the active view's element set, in saved order; ids are
            // turned into elements only when ToList runs below.
            selectionElements = _selectionElement.GetElementIds()
                .Where(x => _activeViewElements.Contains(x)).Select(GetElement);
        }
        else
        {
            selectionElements = _selectionElement.GetElementIds().Select(GetElement);
        }
        Elements = selectionElements.ToList();
    }
    /// <summary>
    /// Called when the control (radio button) is selected 
    /// </summary>
    [BindableMethod("ItemSelected")]
    public override void ItemSelected()
    {
        // IsValidObject becomes false once the saved selection is deleted from the document, so
        // its ids are not read.
        if (_selectionElement == null || !_selectionElement.IsValidObject)
        {
            EventAggregator.Instance.Publish<object>(new object(), Context.InvalidSelectionItem);
        }
        else
        {
            // Elements is filled only on first selection and then reused, so later edits to the
            // saved selection are not picked up.
            if (Elements ==null)PopulateElements();
            EventAggregator.Instance.Publish<SelectionItem>(this, Context.SelectionItemChecked);
        }
    }

    /// <summary>
    /// Called when the control (radio button) is unselected 
    /// </summary>
    [BindableMethod("ItemUnselected")]
    public override void ItemUnselected()
    {
        EventAggregator.Instance.Publish<SelectionItem>(this, Context.SelectionItemUnChecked);
    }

    private Element GetElement(ElementId eleId)
    {
        return _document.GetElement(eleId);
    }

}
