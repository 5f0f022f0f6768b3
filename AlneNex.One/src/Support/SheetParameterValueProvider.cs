/*
 * Picks the text a selection parameter contributes to a built sheet name or number: name, number,
 * date and dummy entries come from the sheet or the entry itself, and only when that is empty does
 * it fall back to a full placeholder sheet, then to the sheet's own parameters.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;

namespace Support;

internal partial class SheetParameterValueProvider : ISheetParameterValueProvider
{
    public string GetValue(ISheetModel sheet, Element? el, SelectionParameter parameter, List<Parameter> rvtParameters)
    {
        var value = parameter.Type switch
        {
            SelectionParameterType.Name => sheet.GetName(),
            SelectionParameterType.Number => sheet.GetNumber(),
            SelectionParameterType.DateTime => parameter.ToLongDate(),
            SelectionParameterType.DummyField or SelectionParameterType.DummySeparator => parameter.Name,
            _ => string.Empty
        };

        if (!value.IsNullOrEmpty())
            return value!;
        var placeholderSheet = sheet.GetPlaceholderSheet();
        if (placeholderSheet is { IsFullPlaceholder: true })
            return GetValueFromPlaceholderSheet(parameter, placeholderSheet);

        return sheet.GetValueFromParameters(el, parameter, rvtParameters);
    }
}
