/*
 * Renames or builds names for ViewManagerView items; SetUniqueViewName checks a name set and, like
 * the sheet renumbering helpers, carries its counter by ref.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface IViewRenamingService
{
    void Rename(ViewManagerView view, RenameRequest renameRequest);
    void BuildName(ViewManagerView view, BuildNameRequest buildNameRequest);
    void SetUniqueViewName(ViewManagerView view, HashSet<string> existingViewNames, ref int startNumber);
}
