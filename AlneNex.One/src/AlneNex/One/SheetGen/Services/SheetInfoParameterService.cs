/*
 * Populates a SheetInfo's parameters from the user's selection using a source ViewSheet, either
 * the sheet itself or one reached through the sheet's template. When the source is a placeholder
 * and the template sheet exists, the sheet-number entry is applied against that existing sheet
 * first and removed from the list; the remaining entries are then applied against the source.
 */
namespace AlneNex.One.SheetGen.Services;

using AlneNex.One.Revit.Extensions;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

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

        // When no ViewSheet is found for the sheet's own id, the template fallback is tried; source
        // may still be null and is passed on as it is.
        Autodesk.Revit.DB.ViewSheet? source = Document.AsElement<Autodesk.Revit.DB.ViewSheet>(sheet.SheetId)
            ?? GetSheetTemplateFallback(sheet)
            ;

        if(source is not null && source.IsPlaceholder)
        {
            Autodesk.Revit.DB.ViewSheet? existingSheet = Document.AsElement<Autodesk.Revit.DB.ViewSheet>(sheet.TemplateSheetId);
            if (existingSheet is not null)
            {
                // The original sequence is searched, not the copy, and the first sheet number entry
                // is used.
                SelectionParameter? sheetNoParam = selectParameters.FirstOrDefault(parameter => parameter.ParameterId == (long)BuiltInParameter.SHEET_NUMBER);
                if (sheetNoParam is not null)
                {
                    // Applied alone and against existingSheet rather than source, then removed so
                    // the call below does not apply it again.
                    EnsureAndPopulate(sheet, existingSheet, [sheetNoParam]);
                    selectParams.Remove(sheetNoParam);
                }
            }
        }

        // Skipped when the input was empty or held only the entry removed above.
        if (selectParams.Count > 0)
        {
            EnsureAndPopulate(sheet, source, selectParams);
        }
    }

    /// <summary>
    /// Fallback assigned template body to update parameters
    /// </summary>
    /// <param name="sheet">Sheet</param>
    private Autodesk.Revit.DB.ViewSheet? GetSheetTemplateFallback(SheetInfo sheet)
    {
        var template = sheet.Template;
        if (template is null)
            return null;

        // Tries the ViewSheet of the template sheet, then of the placeholder, and returns null
        // when neither resolves.
        return Document.AsElement<Autodesk.Revit.DB.ViewSheet>(template.TemplateSheetId)
            ?? Document.AsElement<Autodesk.Revit.DB.ViewSheet>(template.PlaceholderId)
            ;
    }

    #endregion
}
