/*
 * Sheet-number building and uniqueness helpers. The unique-number methods check against the
 * supplied HashSet and take startNumber by ref, so the counter value they leave is visible to the
 * caller and can carry into the next call.
 */
using AlneNex.One.SheetGen.Models;
using System.Collections.Generic;

namespace AlneNex.One.SheetGen.Services;
public interface ISheetRenumberingService
{
    void BuildSheetNumber(ISheetModel sheet, BuildSheetNumberRequest buildNumberRequest);
    void SetUniqueSheetNumber(ISheetModel sheet, HashSet<string> existingSheetNumbers, ref int startNumber);
    string GetUniqueDuplicateSheetNumber(HashSet<string> existingSheetNumbers, string sheetNumber, ref int startNumber);
    string GetUniqueSheetNumber(HashSet<string> existingSheetNumbers, ref int startNumber);
}
