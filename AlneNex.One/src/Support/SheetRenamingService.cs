/*
 * Renames sheet models, either by cleaning the current name per a rename request or by joining
 * parameter values into a new name. BuildName reads values through the injected value provider,
 * using the placed sheet's element when SheetId is positive and the template's otherwise, then
 * strips characters not allowed in view names.
 */
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support;

internal partial class SheetRenamingService : ISheetRenamingService
{
    private readonly Document _document;
    private readonly ISheetParameterValueProvider _parameterValueProvider;

    public SheetRenamingService(Document document, ISheetParameterValueProvider parameterValueProvider)
    {
        _document = document;
        _parameterValueProvider = parameterValueProvider;
    }

    public void Rename(ISheetModel sheet, RenameRequest renameRequest)
    {
        var currName = sheet.GetName() ?? "";
        var cleaned = CleanName(currName, renameRequest);
        SetName(sheet, cleaned);
    }

    public void BuildName(ISheetModel sheet, BuildNameRequest buildNameRequest)
    {
        var elId = sheet.SheetId <= 0 ? sheet.TemplateSheetId : sheet.SheetId;
        var viewSheet = _document.GetElementOrNull(elId);
        var viewParameters = viewSheet != null ? viewSheet.GetParameters(false) : new List<Parameter>();
        var sb = new StringBuilder();
        for (var i = 0; i < buildNameRequest.Parameters.Count; i++)
        {
            var parameter = buildNameRequest.Parameters[i];
            var txt = _parameterValueProvider.GetValue(sheet, viewSheet, parameter, viewParameters);
            if (parameter.Type == SelectionParameterType.DummySeparator)
            {
                // With HandleSpaces, a separator first removes the final character built so far,
                // and it is never given a delimiter itself, so it joins the neighbouring values
                // directly.
                if (buildNameRequest.IncludeSeparators && sb.Length > 0)
                    sb.Length--;
            }
            else if (buildNameRequest.IncludeSeparators)
            {
                // The last part and empty values get no delimiter, so blank parameters add nothing
                // and the final value is appended as is.
                if (i != buildNameRequest.Parameters.Count - 1)
                    if (!txt.IsNullOrEmpty())
                        txt = txt.ConcatSpace(buildNameRequest.DefaultFieldSeparator);
            }

            sb.Append(txt);
        }

        var name = sb.ToString().RemoveChars(ViewConstants.InvalidViewNameCharacters);
        SetName(sheet, name);
    }
}
