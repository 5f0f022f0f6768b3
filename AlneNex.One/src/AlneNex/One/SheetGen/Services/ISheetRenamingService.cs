/*
 * Renames a sheet model, or builds its name, from a request.
 */
using AlneNex.One.SheetGen.Models;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetRenamingService
{
    void Rename(ISheetModel sheet, RenameRequest renameRequest);
    void BuildName(ISheetModel sheet, BuildNameRequest buildNameRequest);
}
