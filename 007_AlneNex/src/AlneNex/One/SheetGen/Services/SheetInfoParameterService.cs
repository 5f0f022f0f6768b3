/*
 * Populates a SheetInfo's parameters from the user's selection using a source ViewSheet, either
 * the sheet at crji or one reached through the sheet's template. When the source passes crhu and
 * the sheet at damw exists, the sheet-number entry is applied against that existing sheet first
 * and removed from the list; the remaining entries are then applied against the source.
 */
namespace AlneNex.One.SheetGen.Services;

using AlneNex.One.Revit.Extensions;

/// <summary>
/// SheetInfoParameterService class
/// </summary>
/// <param name="document">Document</param>
public class SheetInfoParameterService(Document document) : SheetParameterServiceBase<SheetInfo>(document), ISheetInfoParameterService
{
    #region Public Methods

    /// <summary>
    /// Ensures that the appropriate sheet parameters exist and sets their values from the specified selection parameters.
    /// </summary>
    /// <param name="sheet">Sheet</param>
    /// <param name="selectParameters">Selected parameters list</param>
    public override void EnsureAndPopulate(SheetInfo sheet, IEnumerable<SelectionParameter> selectParameters)
    {
        // Copied so the sheet-number entry can be removed without changing the caller's sequence.
        var selectParams = selectParameters.ToList();

        // When no ViewSheet is found for crji, the template fallback is tried; source may still be
        // null and is passed on as it is.
        Autodesk.Revit.DB.ViewSheet? source = Document.AsElement<Autodesk.Revit.DB.ViewSheet>(Support.InstanceHolder0365.crji(sheet))
            ?? GetSheetTemplateFallback(sheet)
            ;

        if(source is not null && Support.InstanceHolder0205.crhu(source))
        {
            Autodesk.Revit.DB.ViewSheet? existingSheet = Document.AsElement<Autodesk.Revit.DB.ViewSheet>(Support.DefaultCaseCache.damw(sheet));
            if (existingSheet is not null)
            {
                // The original sequence is searched, not the copy, and the first entry passing
                // cpgj is used.
                SelectionParameter? sheetNoParam = selectParameters.FirstOrDefault(parameter => Support.SingletonHolder2105.cpgj(parameter));
                if (sheetNoParam is not null)
                {
                    // Applied alone and against existingSheet rather than source, then removed so
                    // the call below does not apply it again.
                    Support.InstanceHolder1652.bdpn(this, sheet, existingSheet, [sheetNoParam]);
                    Support.SingletonHolder1194.cbpt(selectParams, sheetNoParam);
                }
            }
        }

        // Skipped when the input was empty or held only the entry removed above.
        if (selectParams.Count > 0)
        {
            Support.InstanceHolder1652.bdpn(this, sheet, source, selectParams);
        }
    }

    /// <summary>
    /// Fallback assigned template body to update parameters
    /// </summary>
    /// <param name="sheet">Sheet</param>
    private Autodesk.Revit.DB.ViewSheet? GetSheetTemplateFallback(SheetInfo sheet)
    {
        var template = Support.GridResult.cvzh(sheet);

        // Tries the ViewSheet for the first template value, then the second, and returns null when
        // neither resolves.
        return Document.AsElement<Autodesk.Revit.DB.ViewSheet>(Support.nyi.bxwv(template))
            ?? Document.AsElement<Autodesk.Revit.DB.ViewSheet>(Support.GridFilter.cvyl(template))
            ;
    }

    #endregion
}
