/*
 * Opens the new-sheet window for one sheet, or the placeholder-duplication window for several
 * sheets, of any ISheetModel type.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ICreateWindowsService<TSheet> where TSheet : ISheetModel
{
    void ShowNewSheetWindow(TSheet selected);
    void ShowDuplicatePlaceholdersWindow(IEnumerable<TSheet> selected);
}
