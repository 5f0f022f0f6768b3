/*
 * The rest of TitleBlockUpdater: a sheet's titleblock changed to another type (the instance keeps
 * its place when the sheet has one; otherwise a new one is placed at the sheet's origin), and an
 * angle brought into one turn, [0, 2π), so that only the needed rotation is applied.
 */
using System;
using Autodesk.Revit.DB;

namespace Support;

internal partial class TitleBlockUpdater
{
    private static void ChangeTitleBlockType(Document document, ViewSheet sheet, FamilyInstance oldTitleBlock, FamilySymbol newTitleBlockType)
    {
        if (oldTitleBlock is not null)
        {
            oldTitleBlock.ChangeTypeId(newTitleBlockType.Id);
            return;
        }

        document.Create.NewFamilyInstance(XYZ.Zero, newTitleBlockType, sheet);
    }

    private static double WrapToZeroPI(double angle)
    {
        var turn = 2 * Math.PI;
        var wrapped = angle % turn;
        return wrapped < 0 ? wrapped + turn : wrapped;
    }
}
