/*
 * The rest of the sheet renaming and renumbering services: the prefix, suffix and replacement rules
 * of a rename, and writing a new name or number onto a sheet row, which marks a row that matches
 * the document as renamed or renumbered.
 */
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;

namespace Support
{
    internal static class SheetNameRules
    {
        /// <summary>
        /// Replaces every occurrence of the searched text, then adds prefix and suffix, and strips
        /// the characters Revit refuses in names. An empty search text replaces nothing.
        /// </summary>
        public static string CleanName(string name, RenameRequest request)
        {
            var result = name ?? string.Empty;
            if (!string.IsNullOrEmpty(request.Replace))
                result = result.Replace(request.Replace, request.ReplaceWith ?? string.Empty);
            result = (request.Prefix ?? string.Empty) + result + (request.Suffix ?? string.Empty);
            return result.RemoveChars(ViewConstants.InvalidViewNameCharacters);
        }
    }

    internal partial class SheetRenamingService
    {
        private static string CleanName(string name, RenameRequest request) => SheetNameRules.CleanName(name, request);

        private static void SetName(ISheetModel sheet, string name)
        {
            if (string.IsNullOrEmpty(name))
                return;
            sheet.Name = name;
        }
    }

    internal partial class SheetRenumberingService
    {
        private static void SetNumber(ISheetModel sheet, string number)
        {
            if (string.IsNullOrEmpty(number))
                return;
            sheet.SheetNumber = number;
        }
    }
}
