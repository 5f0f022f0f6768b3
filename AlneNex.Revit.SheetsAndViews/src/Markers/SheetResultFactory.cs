/*
 * Turns placed Revit elements into result records and sheet models, and resolves a placed element
 * into a placement context. Result records keep only ids and names. The owning sheet id comes from
 * SheetId for viewports and from OwnerViewId for schedule instances. Sheet models receive
 * delegates rather than lists, so every call re-queries the document and reflects edits made since
 * the model was built.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using AlneNex.Revit.SheetsAndViews.Results;

namespace Markers;

internal static class SheetResultFactory
{
    public static NewSheetResult CreateNewSheetResult(ViewSheet sheet) =>
        new NewSheetResult(sheet.Id.AsValue(), sheet.Name, sheet.SheetNumber);

    public static PlaceViewResult CreatePlaceViewResult(Viewport viewport) =>
        new PlaceViewResult(viewport.Id.AsValue(), viewport.ViewId.AsValue(), viewport.SheetId.AsValue());

    public static PlaceViewResult CreatePlaceViewResult(ScheduleSheetInstance scheduleInstance) =>
        new PlaceViewResult(scheduleInstance.Id.AsValue(), scheduleInstance.ScheduleId.AsValue(),
            scheduleInstance.OwnerViewId.AsValue());

    public static PlaceViewResult CreatePlaceViewResult(
        PanelScheduleSheetInstance scheduleInstance) =>
        new PlaceViewResult(scheduleInstance.Id.AsValue(), scheduleInstance.ScheduleId.AsValue(),
            scheduleInstance.OwnerViewId.AsValue());
}

internal class SheetBuilderFactory(Document document)
{
    public SheetModel Create(ViewSheet sheet)
    {
        // Viewport ids are resolved and cast, then kept only when they still resolve to a viewport
        // in the viewport category.
        var sheetElement = new SheetModel(sheet)
        {
            TitleBlockLoader = () => document.GetTitleBlockForSheet(sheet),
            PlacedViewportsLoader = () => sheet.GetAllViewports()
                .Select(document.GetElement)
                .Cast<Viewport>()
                .Where(viewport => document.IsValidRevitEntity<Viewport>(
                    viewport.Id, BuiltInCategory.OST_Viewports))
                .ToList(),
            ScheduleInstancesLoader = () => sheet.GetScheduleInstancesBySheet().ToList(),
            DetailElementsLoader = () => sheet.GetSheetDetailingElements().ToList()
        };

        return sheetElement;
    }
}

internal partial class PlaceViewResolver(Document document)
{
    /// <summary>
    /// Resolves the id and dispatches on runtime type to the matching CreateContext overload. Any
    /// other element type, or an id that resolves to nothing, throws ArgumentException.
    /// </summary>
    public IPlaceViewContext Create(long portElementId)
    {
        var portElement = document.GetElement(portElementId);
        if (portElement is Viewport viewport)
        {
            return CreateContext(viewport);
        }

        if (portElement is ScheduleSheetInstance scheduleInstance)
        {
            return CreateContext(scheduleInstance);
        }

        throw new ArgumentException(
            "Element must be of type Viewport or ScheduleSheetInstance",
            nameof(portElement));
    }

    public IPlaceViewContext Create(Element portElement)
    {
        if (portElement is Viewport viewport)
        {
            return CreateContext(viewport);
        }

        if (portElement is ScheduleSheetInstance scheduleInstance)
        {
            return CreateContext(scheduleInstance);
        }

        throw new ArgumentException(
            "Element must be of type Viewport or ScheduleSheetInstance",
            nameof(portElement));
    }
}

/// <summary>
/// Describes one placed item together with its view, its sheet, the sheet's title block, and the
/// minimum points of the placed item and of the title block.
/// </summary>
internal interface IPlaceViewContext
{
    long PortElementId { get; }
    Element PortElement { get; }
    View View { get; }
    ViewSheet Sheet { get; }
    FamilyInstance SheetTitleBlock { get; }
    XYZ ViewPortMinPoint { get; }
    XYZ BlockMinPoint { get; }
}

/// <summary>
/// Process-wide options read by every CopyElementsToView call, so setting them affects all later
/// copies.
/// </summary>
internal sealed class CopyOptionsHolder
{
    internal static CopyPasteOptions copyOptions;
}

/// <summary>
/// Process-wide static slot for a plan view; it stays null until something assigns it.
/// </summary>
internal sealed class ActivePlanHolder
{
    internal static ViewPlan activePlan;
}
