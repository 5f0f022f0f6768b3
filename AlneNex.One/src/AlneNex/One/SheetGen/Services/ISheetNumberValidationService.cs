/*
 * Finds sheets whose numbers clash, either among the plugin's sheets or with the document.
 */
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetNumberValidationService
{
    IList<ISheetModel> FindDuplicatesWithPlugin(IEnumerable<ISheetModel> sheets);
    IList<ISheetModel> FindDuplicatesWithDocument(IEnumerable<ISheetModel> sheets);
}
