/*
 * Changes a sheet's titleblock according to a code held in a long: 0 deletes the current instance,
 * 1 leaves it alone, and any other value is read as a titleblock type ID. That type ID is passed,
 * together with the old instance, to ChangeTitleBlockType. ApplyRotation turns a titleblock
 * instance about the vertical axis through its location point, by the difference between the
 * requested and the current rotation. Both methods modify the document, so they must run inside an
 * open transaction.
 */
using System;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;

namespace Support;

/// <summary>
///     Service for changing sheet titlebelock familyType.
/// </summary>
/// <param name="doc">The Revit document containing the sheets.</param>
internal partial class TitleBlockUpdater(Document doc)
{
    /// <summary>
    ///     Removes, keeps or replaces the titleblock of a sheet.
    /// </summary>
    /// <param name="sheet">The sheet whose titleblock is changed.</param>
    /// <param name="existingTitleBlock">The current titleblock instance of the sheet.</param>
    /// <param name="newTitleBlockId">The new titleblock type ID, 0 to remove, 1 to keep.</param>
    public void ChangeTitleBlock(ViewSheet sheet, FamilyInstance existingTitleBlock, long newTitleBlockId)
    {
        // The value -1 stands for "no titleblock on the sheet" in the checks below.
        var existingTitleBlockId = existingTitleBlock is not null ? existingTitleBlock.Id.Value : -1;

        // Remove titleblock
        if (newTitleBlockId == 0 && existingTitleBlockId != -1)
        {
            // When the code is 0 but there is no existing titleblock, this branch is skipped and
            // the lookup below runs with ID 0.
            _ = doc.Delete(new ElementId(existingTitleBlockId));
            return;
        }

        // If the titleblock is not changed - return
        if (newTitleBlockId == 1) return;

        FamilyInstance oldTitleBlockElement = null;
        if (existingTitleBlockId != -1)
            oldTitleBlockElement = doc.AsElement<FamilyInstance>(existingTitleBlockId);

        var newTitleBlockType = doc.AsElement<FamilySymbol>(newTitleBlockId);

        // Nothing happens when the ID does not resolve to a FamilySymbol.
        if (newTitleBlockType is null || oldTitleBlockElement is not null && oldTitleBlockElement.GetTypeId() == newTitleBlockType.Id) return;

        ChangeTitleBlockType(doc, sheet, oldTitleBlockElement, newTitleBlockType);
    }

    /// <summary>
    ///     Rotates the titleblock to the given rotation.
    /// </summary>
    /// <param name="doc">The Revit document.</param>
    /// <param name="targetSheet">The titleblock instance to rotate.</param>
    /// <param name="rotation">The target rotation in radians.</param>
    public static void ApplyRotation(Document doc, FamilyInstance targetSheet, double rotation)
    {
        // A requested rotation of exactly 0 returns early, so an already rotated titleblock is not
        // turned back by this method.
        if (targetSheet is null || rotation == 0.0) return;

        var cLocPoint = targetSheet.Location as LocationPoint;
        double existingRotation = cLocPoint.Rotation;
        // Only the difference is applied. For example, asking for 1.5708 on an instance at 0 gives
        // a turn of 1.5708 before wrapping.
        double resultingRotation = WrapToZeroPI(rotation - existingRotation);
        // Differences below 1e-9 radians count as already aligned and skip the rotation.
        if (Math.Abs(resultingRotation) < 1.0e-9) return;

        // The axis is a unit line along Z through the location point, so the titleblock turns in
        // place within the sheet plane.
        var locLine = Line.CreateBound(cLocPoint.Point, cLocPoint.Point.Add(XYZ.BasisZ));
        ElementTransformUtils.RotateElement(doc, targetSheet.Id, locLine, resultingRotation);
    }
}
