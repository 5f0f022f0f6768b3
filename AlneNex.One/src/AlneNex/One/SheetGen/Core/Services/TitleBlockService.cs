/*
 * Builds, once at construction, a list of every titleblock instance in the document with its sheet
 * number, width and height, sorted by width and then height. Later queries are answered only from
 * that list, so titleblocks added or deleted afterwards are not seen. Each query matches entries
 * by the sheet's number. A sheet's main titleblock is the last match in sorted order, the widest
 * and then tallest. The remaining matches count as included extra titleblocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Support;

namespace AlneNex.One.SheetGen.Core.Services;

/// <summary>
///     Service for matching sheets to titleblocks.
/// </summary>
public class TitleBlockService : ITitleBlockService
{
    private List<TitleBlockEntry> _titleblockItems = [];

    /// <summary>
    ///     Collects all titleblocks from document.
    /// </summary>
    public TitleBlockService(Document doc)
    {
        var titleblocks = new FilteredElementCollector(doc)
            .OfCategory(BuiltInCategory.OST_TitleBlocks)
            .OfType<FamilyInstance>()
            .ToList();

        foreach (var titleblock in titleblocks)
        {
            string titleblockSheetNumber;
            try
            {
                // The Revit API returns null for a missing parameter, so a titleblock without a
                // sheet number throws here and is skipped.
                titleblockSheetNumber = titleblock.get_Parameter(BuiltInParameter.SHEET_NUMBER).AsString();
            }
            catch (Exception)
            {
                continue;
            }
            var width = titleblock.get_Parameter(BuiltInParameter.SHEET_WIDTH).AsDouble();
            var height = titleblock.get_Parameter(BuiltInParameter.SHEET_HEIGHT).AsDouble();

            _titleblockItems.Add(new TitleBlockEntry
            {
                Id = titleblock.Id, Instance = titleblock, Width = width, Height = height,
                SheetNumber = titleblockSheetNumber
            });
        }

        // The sort is ascending, so the last entry per sheet is the largest. For example, with
        // widths 1.4 and 2.8 on sheet A101, the 2.8 one is the main titleblock. Ties keep
        // collector order.
        _titleblockItems = _titleblockItems.OrderBy(tb => tb.Width).ThenBy(tb => tb.Height).ToList();
    }

    /// <summary>
    ///     Gets the titleblock type ID for a given sheet.
    ///     Matches by sheet number and selects the last titleblock family.
    /// </summary>
    public long GetSheetTitleBlockId(ViewSheet sheet, out FamilySymbol family)
    {
        family = null;
        var sheetNumber = sheet.SheetNumber;
        var tbItem = _titleblockItems.LastOrDefault(t => t.SheetNumber == sheetNumber);
        if (tbItem != null)
        {
            family = tbItem.Instance.Symbol;
            return tbItem.Instance.Symbol.Id.Value;
        }

        // Zero means no titleblock on the sheet. TitleBlockUpdater.ChangeTitleBlock reads the same
        // value as "remove".
        return 0;
    }

    /// <summary>
    ///     Gets the type and instance IDs of the included titleblocks of a sheet.
    ///     Matches by sheet number and returns all but the last titleblock.
    /// </summary>
    public List<Tuple<ElementId, ElementId>> GetSheetIncludedTitleBlockIds(ViewSheet sheet)
    {
        var sheetNumber = sheet.SheetNumber;
        var allSheetItems = _titleblockItems.Where(t => t.SheetNumber == sheetNumber).ToList();
        // Removing the last match leaves only the extras. With no matches, LastOrDefault gives
        // null, Remove returns false and an empty list is returned.
        _ = allSheetItems.Remove(allSheetItems.LastOrDefault());
        // Each tuple holds the type ID first and the instance ID second.
        return allSheetItems.Select(tb => Tuple.Create(tb.Instance.Symbol.Id, tb.Id)).ToList();
    }

    /// <summary>
    ///     Gets the titleblock instance element for a given sheet.
    ///     Matches by sheet number and returns the last titleblock.
    /// </summary>
    public FamilyInstance GetSheetTitleBlockElement(ViewSheet sheet)
    {
        var sheetNumber = sheet.SheetNumber;
        var tbItem = _titleblockItems.LastOrDefault(t => t.SheetNumber == sheetNumber);
        // Null when no titleblock carries this sheet number.
        return tbItem?.Instance;
    }

    /// <summary>
    ///     Gets all titleblock instance elements for a given sheet.
    ///     Matches by sheet number and returns all titleblocks.
    /// </summary>
    public List<FamilyInstance> GetSheetTitleBlockElements(ViewSheet sheet)
    {
        var sheetNumber = sheet.SheetNumber;
        var tbItems = _titleblockItems.Where(t => t.SheetNumber == sheetNumber);
        return tbItems.Select(tb => tb.Instance).ToList();
    }
}
