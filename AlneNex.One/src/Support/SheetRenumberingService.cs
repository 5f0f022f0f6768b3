/*
 * Builds sheet numbers from parameter values, counters and separators, and generates numbers that
 * don't collide with a given set. BuildSheetNumber follows the same joining rules as name building
 * but also expands counter parameters from the request's running index. The three unique-number
 * helpers share one pattern: format a candidate with a three-digit suffix and bump the ref counter
 * until the candidate is absent from the set.
 */
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Services;

namespace Support;

internal partial class SheetRenumberingService : ISheetRenumberingService
{
    private readonly Document _document;
    private readonly ISheetParameterValueProvider _parameterValueProvider;

    public SheetRenumberingService(Document document, ISheetParameterValueProvider parameterValueProvider)
    {
        _document = document;
        _parameterValueProvider = parameterValueProvider;
    }

    public void BuildSheetNumber(ISheetModel sheet, BuildSheetNumberRequest buildNumberRequest)
    {
        var elId = sheet.SheetId <= 0 ? sheet.TemplateSheetId : sheet.SheetId;
        var viewSheet = _document.GetElementOrNull(elId);
        var viewParameters = viewSheet != null ? viewSheet.GetParameters(false) : new List<Parameter>();

        var sb = new StringBuilder();
        for (var i = 0; i < buildNumberRequest.Parameters.Count; i++)
        {
            var parameter = buildNumberRequest.Parameters[i];
            string? txt;
            var counter = parameter as CounterParameter;
            if (counter != null)
            {
                // StartingNumberShift is read then incremented on the request, so every counter part
                // advances it: Start 1, StartingNumberShift 4, Digits 3 gives "005" and leaves StartingNumberShift
                // at 5; PadLeft never truncates, so 1234 stays "1234".
                var start = counter.Start + buildNumberRequest.StartingNumberShift++;
                txt = start.ToString().PadLeft(counter.Digits, '0');
            }
            else
            {
                txt = _parameterValueProvider.GetValue(sheet, viewSheet, parameter, viewParameters);
            }

            if (parameter.Type == SelectionParameterType.DummySeparator)
            {
                if (buildNumberRequest.IncludeSeparators && sb.Length > 0)
                    sb.Length--;
            }
            else if (buildNumberRequest.IncludeSeparators)
            {
                if (i != buildNumberRequest.Parameters.Count - 1)
                    if (!txt.IsNullOrEmpty())
                        txt = txt.ConcatSpace(buildNumberRequest.DefaultFieldSeparator);
            }

            sb.Append(txt);
        }

        var number = sb.ToString().RemoveChars("\\:{}[]|;<>?`~".ToCharArray());

        SetNumber(sheet, number);
    }

    public void SetUniqueSheetNumber(ISheetModel sheet, HashSet<string> existingSheetNumbers, ref int startNumber)
    {
        // The :000 format pads to at least three digits, 7 becoming "007"; the set is only read
        // here, so the caller keeps it current, and the ref startNumber is left at the value used.
        var sheetNumber = $"{sheet.GetNumber().ConcatSpace(" ")}{startNumber:000}";
        while (existingSheetNumbers.Contains(sheetNumber))
        {
            startNumber++;
            sheetNumber = $"{sheet.GetNumber().ConcatSpace(" ")}{startNumber:000}";
        }

        SetNumber(sheet, sheetNumber.ToString());
    }


    public string GetUniqueSheetNumber(HashSet<string> existingSheetNumbers, ref int startNumber)
    {
        // For example, startNumber 12 gives "XX-012", or "XX-013" if that is already in the set.
        var sheetNumber = $"XX-{startNumber:000}";
        while (existingSheetNumbers.Contains(sheetNumber))
        {
            startNumber++;
            sheetNumber = $"XX-{startNumber:000}";
        }

        return sheetNumber;
    }

    public string GetUniqueDuplicateSheetNumber(HashSet<string> existingSheetNumbers, string sheetNumber, ref int startNumber)
    {
        // Suffixes an existing number, so "A101" with startNumber 1 becomes "A101-001".
        var newSheetNumber = $"{sheetNumber}-{startNumber:000}";
        while (existingSheetNumbers.Contains(newSheetNumber))
        {
            startNumber++;
            newSheetNumber = $"{sheetNumber}-{startNumber:000}";
        }

        return newSheetNumber;
    }
}
