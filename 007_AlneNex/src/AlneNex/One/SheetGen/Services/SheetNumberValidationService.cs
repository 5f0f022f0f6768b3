/*
 * Flags candidate sheets whose sheet number is already taken, either by existing sheets and
 * placeholders from the repository or by ViewSheet elements in the document. Both public methods
 * index the existing items by number, look up each candidate's number, keep only matches that pass
 * AreSheetInfosDifferent, and ask the matching AreDifferent overload whether the pair is a real
 * clash. Each flagged candidate is collected at most once and returned as a new list.
 */
namespace AlneNex.One.SheetGen.Services;

using AlneNex.Revit.DataCollectors;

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
        List<ISheetModel> existingSheets = [.. Support.aerh.dgdm().Cast<ISheetModel>().Concat(Support.umb.clok(_placeholderRepo))];
        // Grouping before ToDictionary keeps items that share a number together instead of failing
        // on a repeated key; two existing items numbered the same give one key with a two-item
        // list.
        var existingByNumber = existingSheets.GroupBy(existing => Support.wqs.cqbh(existing)).ToDictionary(group => group.Key, group => group.ToList());
        // A set, so a candidate that clashes with several matches is still returned only once.
        HashSet<ISheetModel> duplicates = Support.SharedInstance271.baey();

        foreach (ISheetModel sheet in sheets)
        {
            // A candidate whose number has no key is skipped without further checks.
            if (existingByNumber.TryGetValue(Support.Holder3314.cdpy(sheet), out List<ISheetModel>? matches))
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
        var existingByNumber = all.GroupBy(existing => Support.SharedInstance296.bahc(existing)).ToDictionary(group => group.Key, group => group.ToList());
        HashSet<ISheetModel> duplicates = Support.SharedInstance271.baey();

        foreach (ISheetModel sheet in sheets)
        {
            if (existingByNumber.TryGetValue(Support.Holder3314.cdpy(sheet), out List<Autodesk.Revit.DB.ViewSheet>? matches))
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
        // When the candidate yields a SheetInfo and the existing item yields a PlaceholderSheet, a
        // true result from aimx on that pair marks them as the same sheet, so no clash is
        // reported.
        SheetInfo? sheetInfoA = Support.aazz.cyvz(sheetA);
        if(sheetInfoA is not null)
        {
            PlaceholderSheet? sheetInfoB = Support.abgy.czgz(sheetB);
            if(sheetInfoB is not null && Support.oa.aimx(sheetInfoA, Support.InstanceHolder0365.crji(sheetInfoB)))
            {
                return false;
            }
        }        

        // Otherwise the pair is flagged when bpbz holds for the two values, or when bnvj of the
        // existing item is above zero and its state is not NumberModified; && binds tighter than
        // ||, so the state test applies only to the second branch.
        if (Support.Holder390.bpbz(Support.InstanceHolder2683.bfis(sheetB), Support.InstanceHolder2683.bfis(sheetA))
            || Support.Holder2.bnvj(sheetB) > 0
            && Support.SheetSlot346.cmzf(sheetB) != UpdateStates.NumberModified)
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
        var sheetInfoA = Support.aazz.cyvz(sheetA);
        // The candidate is exempt only when it yields a SheetInfo, the document sheet passes crhv,
        // and aimx holds for that SheetInfo and the sheet's id value; the checks short-circuit
        // left to right.
        if (sheetInfoA is not null && Support.InstanceHolder0205.crhv(sheetB) && Support.oa.aimx(sheetInfoA, Support.ElementIdValueReader.dbyo(Support.InstanceHolder0943.betq(sheetB))))
        {
            return false;
        }
        // Any other document sheet with the same number counts as a clash, with no state or count
        // test as in the other overload.
        return true;
    }

    #endregion

}
