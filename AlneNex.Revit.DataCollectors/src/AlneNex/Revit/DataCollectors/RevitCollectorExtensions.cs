/*
 * Extension methods gather Revit elements either across the whole document, through a filtered
 * collector narrowed by class and category, or as the dependents of one element, through
 * GetDependentElements with the same kinds of filter. The sheet and view lookups build on the
 * dependent-element path. Viewports and schedule placements are found as dependents of a view,
 * schedule or sheet, then matched by owner id or view id. Every method takes an optional predicate
 * that the shared Filter helper applies last. Results stay lazy except where a list is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace AlneNex.Revit.DataCollectors;

public static class RevitCollectorExtensions
{
  public static IEnumerable<T> CollectElements<T>(this Document document, Func<T, bool>? filter = null)
    where T : Element
  {
    // The collector runs only when the result is enumerated, and the cast holds because OfClass
    // already limits the results to T.
    var elements = new FilteredElementCollector(document).OfClass(typeof(T)).Cast<T>();
    return Filter(elements, filter);
  }

  public static IEnumerable<T> CollectElementsOfCategory<T>(
    this Document document,
    BuiltInCategory builtInCategory,
    Func<T, bool>? filter = null)
    where T : Element
  {
    var collector =
      new FilteredElementCollector(document).OfCategory(builtInCategory);
    // Every element the category filter returns is already an Element, so class narrowing is added
    // only for a more specific T.
    if (typeof(T) != typeof(Element))
    {
      collector = collector.OfClass(typeof(T));
    }

    return Filter(
      collector.Cast<T>(),
      filter);
  }

  public static IEnumerable<T> CollectElementsOfCategory<T>(
    this Document document,
    long categoryId,
    Func<T, bool>? filter = null)
    where T : Element
  {
    // A numeric id that names no BuiltInCategory member gives an empty sequence instead of a
    // collector over an undefined category.
    if (!Enum.IsDefined((BuiltInCategory)categoryId))
    {
      return Array.Empty<T>();
    }

    return CollectElementsOfCategory(document, (BuiltInCategory)categoryId, filter);
  }

  public static IEnumerable<TView> CollectViews<TView>(this Document document, Func<TView, bool>? filter = null)
    where TView : View
  {
    return CollectElements(document, filter);
  }

  public static IEnumerable<Category> CollectMainCategories(this Document document)
  {
    var categories = document.Settings.Categories;
    return categories.Cast<Category>();
  }

  public static IEnumerable<Category> CollectSubCategories(this Document document)
  {
    var elements = document.CollectMainCategories();
    return elements.SelectMany(element =>
      element.SubCategories.OfType<Category>());
  }

  public static IEnumerable<ViewSheet> CollectSheetsContainingView(this View view)
  {
    //  Views that are placed on a view sheet are identified by its containment
    //  in one of the following classes of instances:
    //    + ViewSheet::GetAllPlacedViews() - Placed views on view sheet (Not on schedules).
    //    + ScheduleSheetInstance - Views of type ViewSchedule which are placed on view sheet
    //    + Viewport - Individual sheet view window
    var document = view.Document;
    // Schedules are placed through ScheduleSheetInstance rather than Viewport, so their sheets
    // come from each instance's owner view.
    var schedule = view as ViewSchedule;
    if (schedule is not null)
    {
      return schedule.GetScheduleSheetInstances()
        .Select(info => document.GetElement(info.OwnerViewId))
        .OfType<ViewSheet>();
    }

    // Viewports whose owner id is invalid are dropped before lookup, and OfType then discards any
    // owner that is not a sheet.
    return view.GetViewportsForView()
      .Where(x => x.OwnerViewId != ElementId.InvalidElementId)
      .Select(viewport => document.GetElement(viewport.OwnerViewId))
      .OfType<ViewSheet>();
  }

  public static IEnumerable<View> CollectViewsBySheet(this ViewSheet viewSheet, bool includeSchedules)
  {
    //  Views that are placed on a view sheet are identified by its containment
    //  in one of the following classes of instances:
    //    + ViewSheet::GetAllPlacedViews() - Placed views on view sheet (Not on schedules).
    //    + ScheduleSheetInstance - Views of type ViewSchedule which are placed on view sheet
    //    + Viewport - Individual sheet view window

    var document = viewSheet.Document;
    // Placed views are put into a list so that schedule views can be appended after them when
    // requested.
    var result = viewSheet.GetAllPlacedViews().Select(x => document.GetElement(x) as View).OfType<View>().ToList();
    if (includeSchedules)
    {
      // Schedule placements report their view in ScheduleId, and panel schedules are appended
      // after the ordinary schedules.
      var schedules = viewSheet.CollectScheduleSheetInstancesBySheet().Select(x => document.GetElement(x.ScheduleId) as View).OfType<View>();
      var panelSchedules = viewSheet.CollectPanelScheduleSheetInstancesBySheet().Select(x => document.GetElement(x.ScheduleId) as View).OfType<View>();
      result.AddRange(schedules);
      result.AddRange(panelSchedules);
    }

    return result;
  }

  public static IEnumerable<ScheduleSheetInstance> CollectScheduleSheetInstancesBySheet(this ViewSheet viewSheet)
  {
    // Of the sheet's dependent schedule instances, only those whose owner is this sheet are kept.
    return viewSheet.CollectDependentElements<ScheduleSheetInstance>(x => x.OwnerViewId == viewSheet.Id);
  }
  
  public static IEnumerable<PanelScheduleSheetInstance> CollectPanelScheduleSheetInstancesBySheet(this ViewSheet viewSheet)
  {
    return viewSheet.CollectDependentElements<PanelScheduleSheetInstance>();
  }

  
  public static IEnumerable<Viewport> CollectViewportsBySheet(this ViewSheet viewSheet)
  {
    var document = viewSheet.Document;

    // Ids that resolve to no Viewport, or to a viewport owned by another view, are skipped.
    return from viewport in viewSheet.GetAllViewports()
      select document.GetElement(viewport) as Viewport
      into view
      where view is not null &&
            view.OwnerViewId == viewSheet.Id
      select view;
  }

  public static Viewport? GetViewportOnSheet(this View view, ViewSheet sheet)
  {
    return view.GetViewportsForView()
      .FirstOrDefault(x => x.OwnerViewId == sheet.Id);
  }

  public static IEnumerable<ScheduleSheetInstance> GetScheduleSheetInstancesOnSheet(this ViewSchedule viewSchedule, ViewSheet sheet)
  {
    return viewSchedule.GetScheduleSheetInstances()
      .Where(x => x.OwnerViewId == sheet.Id);
  }

  public static IEnumerable<Viewport> GetViewportsForView(this View view)
  {
    // A dependent viewport is kept only when its ViewId is this view.
    return view.CollectDependentElements<Viewport>(x => x.ViewId == view.Id);
  }

  public static IEnumerable<ScheduleSheetInstance> GetScheduleSheetInstances(this ViewSchedule viewSchedule)
  {
    return viewSchedule.CollectDependentElements<ScheduleSheetInstance>(x => x.ScheduleId == viewSchedule.Id);
  }
  
  #region Element

  public static IEnumerable<T> CollectDependentElements<T>(this Element element, Func<T, bool>? filter = null)
    where T: Element
  {
    var document = element.Document;
    // The class filter narrows the dependent ids before each one is resolved, and OfType also
    // drops ids that resolve to null.
    var dependentElements = element.GetDependentElements(new ElementClassFilter((typeof(T))))
      .Select(document.GetElement)
      .OfType<T>();

    return Filter(dependentElements, filter);
  }

  public static IEnumerable<T> CollectDependentElementsOfCategory<T>(
    this Element element,
    BuiltInCategory builtInCategory,
    Func<T, bool>? filter = null)
    where T : Element
  {
    var document = element.Document;
    var filters = new List<ElementFilter>(2)
    {
      new ElementCategoryFilter(builtInCategory)
    };

    // Both filters must match, and the class filter is left out for Element, as in the
    // document-wide category collector.
    if (typeof(T) != typeof(Element))
    {
      filters.Add(new ElementClassFilter(typeof(T)));
    }

    var elementFilter = new LogicalAndFilter(filters);
    var dependentElements = element.GetDependentElements(elementFilter)
      .Select(document.GetElement)
      .OfType<T>();

    return Filter(dependentElements, filter);
  }
  
  public static IEnumerable<T> CollectDependentElementsOfCategory<T>(
    this Element element,
    long categoryId,
    Func<T, bool>? filter = null)
    where T : Element
  {
    // This is the same guard as the document-wide overload: an undefined category id gives an
    // empty result.
    if (!Enum.IsDefined((BuiltInCategory)categoryId))
    {
      return Array.Empty<T>();
    }

    return CollectDependentElementsOfCategory(element, (BuiltInCategory)categoryId, filter);
  }

  #endregion

  private static IEnumerable<TElement> Filter<TElement>(IEnumerable<TElement> enumerable,
    Func<TElement, bool>? predicate)
    where TElement : Element
  {
    // Without a predicate the sequence is returned unchanged; otherwise the predicate is applied
    // lazily on enumeration.
    if (predicate is null) return enumerable;
    return enumerable.Where(predicate);
  }
}
