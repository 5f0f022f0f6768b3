/*
 * Runs inside a Revit external event. Execute takes the active document, asks the view model for
 * the selected categories, collects matching elements, hands them back to the view model, then
 * raises TaskFinished. GettingFilterElement builds the id list per category: it starts from all
 * instances of the category in the given 3D view, combines them with the selected type's elements
 * by grouping mode, then folds in each criterion in turn.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.OneFilter.CommonLibrary.UI.Controls;
using AlneNex.One.OneFilter.LevelsFeature.ViewModels;

namespace Support;

internal partial class FilterExternalEvent : ExternalEventInfo
{
    public delegate void TaskFinishedHandler();

    public LevelsFeatureViewModel ViewModel { get; set; }

    /// <summary>
    /// Raised after the filtered ids are handed over, and only when a handler is subscribed.
    /// </summary>
    public event TaskFinishedHandler TaskFinished;

    public override void Execute(UIApplication app)
    {
        UIDocument uidoc = app.ActiveUIDocument;
        // Collection happens here because Revit allows document access only from the API context
        // this event provides.
        // The ids go to FilteredElementIds, which the tab's TaskFinished callback narrows its
        // groups to.
        ViewModel.FilteredElementIds = CollectElements(uidoc.Document, ViewModel.SelectedCategories);
        TaskFinished?.Invoke();
    }

    public List<ElementId> GettingFilterElement(Document doc, List<ICategoryViewModel> selectedCat, View3D activeView3D)
    {
        List<ElementId> list = new List<ElementId>();
        selectedCat.ForEach(item =>
        {
            // The "<Default>" entry skips category collection and takes the dependents of the
            // selected type instead.
            if (item.Category != "<Default>")
            {
                // A category whose dictionary key is HostCategory is queried as floors; any other
                // casts CategoryId to a BuiltInCategory.
                List<ElementId> instancesOfCategory = Collector.GetInstancesOfCategory(activeView3D, new List<ElementId> { new ElementId((Labels.CategoryDictionary.First(x => x.Value == item.Category).Key == "HostCategory") ? BuiltInCategory.OST_Floors : ((BuiltInCategory)item.CategoryId)) });
                // Grouping index 1 passes the category set through GetIntersectionList with the
                // selected type's elements, index 2 through GetUnionList; any other index leaves
                // the set as collected.
                if (item.ParentViewModel.SelectedGroupingTypeIndex == 1)
                {
                    instancesOfCategory = GetIntersectionList(instancesOfCategory, GetSpecificTypeElement(item.SelectedType, doc, item.CategoryId, activeView3D));
                }
                else if (item.ParentViewModel.SelectedGroupingTypeIndex == 2)
                {
                    instancesOfCategory = GetUnionList(instancesOfCategory, GetSpecificTypeElement(item.SelectedType, doc, item.CategoryId, activeView3D));
                }
                foreach (ICriterionViewModel criterionView in item.CriterionViewModels)
                {
                    if (criterionView.SelectedElementIndex != -1)
                    {
                        // Each criterion works on a copy of the running set. With
                        // SelectedLogicalConditionIndex 1 its result goes through
                        // GetIntersectionList, with 0 or any other value through GetUnionList.
                        List<ElementId> filteredElements = GetFilteredElements(criterionView, item.CategoryId, doc, new List<ElementId>(instancesOfCategory), activeView3D);
                        instancesOfCategory = ((criterionView.ParentViewModel.SelectedLogicalConditionIndex != 1) ? GetUnionList(filteredElements, instancesOfCategory) : GetIntersectionList(filteredElements, instancesOfCategory));
                    }
                    else
                    {
                        // With no element chosen (index -1), condition index 1 empties the running
                        // set, and any other index combines it with an empty list.
                        instancesOfCategory = ((criterionView.ParentViewModel.SelectedLogicalConditionIndex != 1) ? GetUnionList(new List<ElementId>(instancesOfCategory), new List<ElementId>()) : new List<ElementId>());
                    }
                }
                // A null result is skipped rather than added.
                if (instancesOfCategory != null)
                {
                    list.AddRange(instancesOfCategory);
                }
            }
            else
            {
                // A null filter is passed, so every dependent element of the selected type is
                // included.
                list.AddRange(doc.GetElement(item.SelectedType).GetDependentElements(null));
            }
        });
        return list;
    }
}
