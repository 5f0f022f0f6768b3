/*
 * Title-block lookups on a Revit ViewSheet: an id as long with its FamilySymbol through an out
 * parameter, id pairs, one instance that may be null, or all instances.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Core.Services;
public interface ITitleBlockService
{
    long GetSheetTitleBlockId(ViewSheet sheet, out FamilySymbol family);
    List<Tuple<ElementId, ElementId>> GetSheetIncludedTitleBlockIds(ViewSheet sheet);
    FamilyInstance? GetSheetTitleBlockElement(ViewSheet sheet);
    List<FamilyInstance> GetSheetTitleBlockElements(ViewSheet sheet);
}
