/*
 * Contract for naming views in the view manager: renaming from a request, building a name from
 * chosen parameters, or numbering a name until it is unique.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Data;
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;
using AlneNex.One.Revit.Helpers;

namespace AlneNex.One.SheetGen.Services
{
    public interface IViewRenamingService
    {
        void Rename(ViewManagerView view, RenameRequest renameRequest);
        void BuildName(ViewManagerView view, BuildNameRequest buildNameRequest);
        void SetUniqueViewName(ViewManagerView view, HashSet<string> existingViewNames, ref int startNumber);
    }
}
