/*
 * Opens rename, build-name and build-number dialogs for a set of sheets; each returns the dialog's
 * bool? result.
 */
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface IRenamingWindowsService<TSheet> where TSheet : ISheetModel
{
    bool? ShowSheetRenamingDialog(IEnumerable<TSheet> sheetsToRename);
    bool? ShowBuildSheetNameDialog(IEnumerable<TSheet> sheetsToRename);
    bool? ShowBuildSheetNumberDialog(IEnumerable<TSheet> sheetsToRenumber);
}
