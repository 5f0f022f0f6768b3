/*
 * Flags candidate sheets whose sheet number is already taken, either by existing sheets and
 * placeholders from the repository or by ViewSheet elements in the document. Both public methods
 * index the existing items by number, look up each candidate's number, keep only matches that pass
 * AreSheetInfosDifferent, and ask the matching AreDifferent overload whether the pair is a real
 * clash. Each flagged candidate is collected at most once and returned as a new list.
 */
namespace AlneNex.One.SheetGen.Services;

using AlneNex.Revit.DataCollectors;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

/// <summary>
/// Service for validating sheet number uniqueness within a Revit document
/// </summary>
/// <param name="document">Document</param>
/// <param name="placeholderRepo">PlaceholderRepo</param>
public partial class SheetNumberValidationService(Document document, IPlaceholderRepository placeholderRepo) : ISheetNumberValidationService
{
    #region Private Fields

    private readonly IPlaceholderRepository _placeholderRepo = placeholderRepo;
    private readonly Document document = document;

    #endregion

    #region Public Methods

    /// <summary>
    /// Scans a sequence of candidate sheets and returns those whose sheet numbers
    /// conflict with existing plugin sheets or placeholders.
    /// </summary>
    /// <param name="sheets">The candidate sheets to scan.</param>
    /// <returns>The conflicting candidate sheets.</returns>
    public IList<ISheetModel> FindDuplicatesWithPlugin(IEnumerable<ISheetModel> sheets)
    {
        // Both sources are merged into one list so a single index covers existing sheets and
        // placeholders alike.
        List<ISheetModel> existingSheets = [.. SheetsRepository.Sheets.Cast<ISheetModel>().Concat(_placeholderRepo.GetAll())];
        // Grouping before ToDictionary keeps items that share a number together instead of failing
        // on a repeated key; two existing items numbered the same give one key with a two-item
        // list.
        var existingByNumber = existingSheets.GroupBy(existing => existing.SheetNumber).ToDictionary(group => group.Key, group => group.ToList());
        // A set, so a candidate that clashes with several matches is still returned only once.
        HashSet<ISheetModel> duplicates = new HashSet<ISheetModel>();

        foreach (ISheetModel sheet in sheets)
        {
            // A candidate whose number has no key is skipped without further checks.
            if (existingByNumber.TryGetValue(sheet.SheetNumber, out List<ISheetModel>? matches))
            {
                // Only matches that AreSheetInfosDifferent accepts for this candidate reach the
                // AreDifferent test.
                foreach (ISheetModel match in matches.Where(shouldMatchCandidate => AreSheetInfosDifferent(sheet, shouldMatchCandidate)))
                {
                    if (AreDifferent(sheet, match))
                    {
                        _ = duplicates.Add(sheet);
                    }
                }
            }
        }
        // Returns an empty list when the input is empty or nothing clashes.
        return [.. duplicates];
    }

    /// <summary>
    /// Scans a sequence of candidate sheets and returns those whose sheet numbers
    /// conflict with existing sheets in the document.
    /// </summary>
    /// <param name="sheets">The candidate sheets to scan.</param>
    /// <returns>The conflicting candidate sheets.</returns>
    public IList<ISheetModel> FindDuplicatesWithDocument(IEnumerable<ISheetModel> sheets)
    {
        // Here the existing side is document ViewSheets, so the ViewSheet overload of AreDifferent
        // is chosen in the loop below.
        var all = document.CollectElements<Autodesk.Revit.DB.ViewSheet>(null);
        var existingByNumber = all.GroupBy(existing => existing.SheetNumber).ToDictionary(group => group.Key, group => group.ToList());
        HashSet<ISheetModel> duplicates = new HashSet<ISheetModel>();

        foreach (ISheetModel sheet in sheets)
        {
            if (existingByNumber.TryGetValue(sheet.SheetNumber, out List<Autodesk.Revit.DB.ViewSheet>? matches))
            {
                foreach (var match in matches.Where(shouldMatchCandidate => AreSheetInfosDifferent(sheet, shouldMatchCandidate)))
                {
                    if (AreDifferent(sheet, match))
                    {
                        _ = duplicates.Add(sheet);
                    }
                }
            }
        }
        return [.. duplicates];
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Determines whether a candidate sheet should be flagged as a duplicate of an existing sheet.
    /// </summary>
    /// <param name="sheetA">The candidate sheet.</param>
    /// <param name="sheetB">The existing sheet sharing its number.</param>
    /// <returns>True if the sheets are to be flagged as duplicates; otherwise false.</returns>
    private static bool AreDifferent(ISheetModel sheetA, ISheetModel sheetB)
    {
        // When the candidate is a SheetInfo made from the existing PlaceholderSheet, the pair is
        // the same sheet, so no clash is reported.
        SheetInfo? sheetInfoA = sheetA as SheetInfo;
        if(sheetInfoA is not null)
        {
            PlaceholderSheet? sheetInfoB = sheetB as PlaceholderSheet;
            if(sheetInfoB is not null && IsMadeFromPlaceholder(sheetInfoA, sheetInfoB.SheetId))
            {
                return false;
            }
        }        

        // Otherwise the pair is flagged when both are still to be created, or when the existing
        // item is in the document and is not being renumbered; && binds tighter than ||, so the
        // state test applies only to the second branch.
        if (sheetB.UpdateState.IsPendingCreation() && sheetA.UpdateState.IsPendingCreation()
            || sheetB.SheetId > 0
            && sheetB.UpdateState != UpdateStates.NumberModified)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Determines whether a candidate sheet should be flagged as a duplicate of a sheet in the document.
    /// </summary>
    /// <param name="sheetA">The candidate sheet.</param>
    /// <param name="sheetB">The document sheet sharing its number.</param>
    /// <returns>True if the sheets are to be flagged as duplicates; otherwise false.</returns>
    private static bool AreDifferent(ISheetModel sheetA, Autodesk.Revit.DB.ViewSheet sheetB)
    {
        var sheetInfoA = sheetA as SheetInfo;
        // The candidate is exempt only when it is a SheetInfo, the document sheet is a
        // placeholder, and the SheetInfo is made from that placeholder; the checks short-circuit
        // left to right.
        if (sheetInfoA is not null && sheetB.IsPlaceholder && IsMadeFromPlaceholder(sheetInfoA, sheetB.Id.Value))
        {
            return false;
        }
        // Any other document sheet with the same number counts as a clash, with no state or count
        // test as in the other overload.
        return true;
    }

    /// <summary>
    /// A candidate is not compared with itself, nor with the row or sheet of the same element.
    /// </summary>
    private static bool AreSheetInfosDifferent(ISheetModel candidate, ISheetModel existing) =>
        !ReferenceEquals(candidate, existing) && !(candidate.SheetId > 0 && candidate.SheetId == existing.SheetId);

    private static bool AreSheetInfosDifferent(ISheetModel candidate, Autodesk.Revit.DB.ViewSheet existing) =>
        candidate.SheetId != existing.Id.Value;

    private static bool IsMadeFromPlaceholder(SheetInfo sheet, long placeholderId) =>
        placeholderId > 0 && sheet.Template?.PlaceholderId == placeholderId;

    #endregion

}
