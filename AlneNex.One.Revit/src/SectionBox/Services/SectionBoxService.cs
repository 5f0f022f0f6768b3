/*
 * Fits a 3D view's section box around chosen elements. Execute settles the element list, falling
 * back to the current selection, and reads the buffer from SectionBoxSettings.Current.
 * ProcessOperation then optionally duplicates the view, filters the elements, builds a box, sets
 * it in a transaction, activates the view and zooms to it. A single element with a location curve
 * gets a box oriented along that curve; otherwise the box is axis-aligned around all elements.
 * sectionBox.Buffer pads every side, while the buffer field sets a minimum extent per axis.
 * Failures surface as SelectionException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Revit;
using AlneNex.One.Revit.Enums;
using AlneNex.One.Revit.SectionBox.Enums;
using AlneNex.One.Revit.SectionBox.Models;
using AlneNex.One.Revit.Services;
using AlneNex.One.Revit.Utils;

namespace AlneNex.One.Revit.SectionBox.Services;
public class SectionBoxService
{
    private UIDocument? uiDoc;
    private readonly SectionBoxSettings? sectionBox;
    private readonly bool isDuplicate;
    private readonly bool isolateChecked;
    private readonly string? duplicateName;
    /// <summary>
    /// Set in Execute before ProcessOperation runs; AdjustBoundingBoxMinMax reads it as the minimum
    /// size of each axis, separate from the per-side padding in sectionBox.Buffer.
    /// </summary>
    private double buffer;

    public SectionBoxService(SectionBoxSettings sectionBox, bool isDuplicate, string? duplicateName, bool isolateChecked)
    {
        this.sectionBox = sectionBox;
        this.isDuplicate = isDuplicate;
        this.duplicateName = duplicateName;
        this.isolateChecked = isolateChecked;
    }

    public void Execute(UIApplication app)
    {
        uiDoc = app.ActiveUIDocument;
        Document doc = uiDoc.Document;
        if (sectionBox?.SelectedView == null)
        {
            return;
        }
        ProcessElements();
        // Must be assigned before ProcessOperation, because both box builders call
        // AdjustBoundingBoxMinMax, which reads this field.
        buffer = SectionBoxSettings.Current.Buffer;
        ProcessOperation(doc);
    }

    private void ProcessElements()
    {
        // Elements supplied in the settings take priority; the UI selection is read only when that
        // list is null or empty.
        if (sectionBox!.SelectedElements == null || !sectionBox.SelectedElements.Any())
        {
            List<Element>? elements = uiDoc!.Selection?.GetElementIds().Select(GetElement).ToList();
            sectionBox.SelectedElements = elements;

            if (sectionBox.SelectedElements == null || !sectionBox.SelectedElements.Any())
            {
                throw new SelectionException(SelectionErrorTypes.NoElementsSelected);
            }
        }
    }

    private void CreateSectionBoxFromSelection(string name)
    {
        // If the view cannot be duplicated, this returns silently and the section box is then
        // applied to the original view.
        if (!sectionBox!.SelectedView!.CanViewBeDuplicated(ViewDuplicateOption.Duplicate))
        {
            return;
        }

        using Transaction transaction = new(uiDoc!.Document, $"Duplicate View - {name}");
        transaction.Start();
        ElementId duplicateViewId = sectionBox.SelectedView.Duplicate(ViewDuplicateOption.Duplicate);
        View3D duplicatedView = (View3D)uiDoc.Document.GetElement(duplicateViewId);
        duplicatedView.Name = name;
        // Retargeting SelectedView makes every later step (the box, activation and zoom) act on
        // the copy.
        sectionBox.SelectedView = duplicatedView;
        transaction.Commit();
    }

    private void ProcessOperation(Document doc)
    {
        if (isDuplicate)
        {
            CreateSectionBoxFromSelection(duplicateName!);
        }
        sectionBox!.SelectedElements = sectionBox.SelectedElements!.GetElementSelectionFor(doc).ToList();
        if (!sectionBox.SelectedElements.Any())
        {
            throw new SelectionException(SelectionErrorTypes.NoValidElementsSelected);
        }
        BoundingBoxXYZ boundingBox;
        
        // Check if a single element with a location curve was selected
        bool hasLocationCurve = sectionBox.SelectedElements.Count == 1 &&
                                sectionBox.SelectedElements.First().Location is LocationCurve;
        
        if (!hasLocationCurve)
        {
            boundingBox = GetBoundingBoxForDependentElements();
        }
        else
        {
            boundingBox = GetBoundingBox(sectionBox.SelectedElements.First(), sectionBox.Buffer)!;
        }
        if (boundingBox is null)
        {
            throw new SelectionException(SelectionErrorTypes.NoValidElementsSelected);
        }

        using Transaction transaction = new(doc, "Create Section Box");
        transaction.Start();
        sectionBox.SelectedView!.IsSectionBoxActive = true;
        sectionBox.SelectedView.SetSectionBox(boundingBox);
        transaction.Commit();

        sectionBox.IsEnabeled = true;
        uiDoc!.ActiveGraphicalView = sectionBox.SelectedView;
        // Fix overlay panel make the view fit to the screen like press Shift + F or Shift + Z
        UIView? activeUIView = uiDoc.GetOpenUIViews().FirstOrDefault(GetActiveUIView);
        // Both corners are mapped through the box transform into model space, so the zoom rectangle
        // is right for an oriented box; for the axis-aligned box the transform is the default
        // identity.
        XYZ min = boundingBox.Transform.OfPoint(boundingBox.Min);
        XYZ max = boundingBox.Transform.OfPoint(boundingBox.Max);
        // The section box is already committed at this point; only the zoom is skipped when the
        // view is not among the open UI views.
        if (activeUIView is null)
        {
            return;
        }
        activeUIView.ZoomAndCenterRectangle(min, max);
    }

    private BoundingBoxXYZ GetBoundingBoxForDependentElements()
    {
        var result = sectionBox!.SelectedElements!.GetMaxMinCoordOf(sectionBox.SelectedView!);
        if (result.Item1 == null || !result.Item1.Any() || result.Item2 == null || !result.Item2.Any()) {
            throw new SelectionException(SelectionErrorTypes.NoValidElementsSelected);
        }

        // Each corner is pushed outward by sectionBox.Buffer on every axis; for example, a buffer
        // of 1 moves (0,0,0) to (-1,-1,-1).
        XYZ min = result.Item1.Min().Subtract(new XYZ(sectionBox.Buffer, sectionBox.Buffer, sectionBox.Buffer));
        XYZ max = result.Item2.Max().Add(new XYZ(sectionBox.Buffer, sectionBox.Buffer, sectionBox.Buffer));

        AdjustBoundingBoxMinMax(ref min, ref max);

        BoundingBoxXYZ bb = new()
        {
            Min = min,
            Max = max
        };

        return bb;
    }

    private BoundingBoxXYZ? GetBoundingBox(Element element, double buffer)
    {
        Curve curve = ((LocationCurve)element.Location).Curve;
        XYZ v1 = curve.GetEndPoint(0);
        XYZ v2 = curve.GetEndPoint(1);
        // The local X axis runs from the curve's start to its end. The reference is Z unless the
        // direction is within about 8 degrees of vertical (|dot| > 0.99), where the cross product
        // with Z would nearly vanish, so Y is used instead.
        XYZ viewDirection = (v2 - v1).Normalize();
        XYZ rightView = ((Math.Abs(XYZ.BasisZ.DotProduct(viewDirection)) <= 0.99) ? XYZ.BasisZ : XYZ.BasisY).CrossProduct(viewDirection).Normalize();
        XYZ upView = viewDirection.CrossProduct(rightView).Normalize();
        Transform transform = Transform.Identity;
        transform.BasisX = viewDirection;
        transform.BasisY = rightView;
        transform.BasisZ = upView;
        // The frame's origin is the curve start, so the box is measured relative to it.
        transform.Origin = v1;
        Element? ele = element;
        Options? options = CommonHelper.GetDisabledComputeReferencesOption();
        options.IncludeNonVisibleObjects = false;
        GeometryElement? ge = ele.get_Geometry(options);
        if (ge == null) {
            return null;
        }
        // Mapping the geometry by the inverse frame gives a bounding box aligned with the curve;
        // the returned box keeps the transform so Revit places it back in model space.
        var bbox = ge.GetTransformed(transform.Inverse).GetBoundingBox();
        if (bbox is null) {
            return null;
        }

        XYZ min = bbox.Min.Subtract(new XYZ(buffer, buffer, buffer));
        XYZ max = bbox.Max.Add(new XYZ(buffer, buffer, buffer));

        AdjustBoundingBoxMinMax(ref min, ref max);

        BoundingBoxXYZ bb = new()
        {
            Transform = transform,
            Min = min,
            Max = max
        };

        return bb;
    }

    private void AdjustBoundingBoxMinMax(ref XYZ min, ref XYZ max) {
        AdjustSizeMaxAndMin(min.X, max.X, buffer, out var minx, out var maxx);
        AdjustSizeMaxAndMin(min.Y, max.Y, buffer, out var miny, out var maxy);
        AdjustSizeMaxAndMin(min.Z, max.Z, buffer, out var minz, out var maxz);

        min = new XYZ(minx, miny, minz);
        max = new XYZ(maxx, maxy, maxz);
    }

    /// <summary>
    /// An axis at least distance long is kept; a shorter one is re-centred at that length. For
    /// example, min 0, max 0.5 and distance 2 give mid 0.25, newMin -0.75 and newMax 1.25.
    /// </summary>
    private static void AdjustSizeMaxAndMin(double min, double max, double distance, out double newMin, out double newMax) {
        if (max - min >= distance) {
            newMin = min;
            newMax = max;
        } else {
            double mid = (min + max) / 2;
            newMin = mid - distance / 2;
            newMax = mid + distance / 2;
        }
    }

    private Element GetElement(ElementId arg) => uiDoc!.Document.GetElement(arg);

    /// <summary>
    /// Matches the open UI view showing SelectedView, which by then may be the duplicate.
    /// </summary>
    private bool GetActiveUIView(UIView x) => x.ViewId == sectionBox!.SelectedView!.Id;
}
