/*
 * Writes the values of a sheet row's parameters onto its sheet element.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;

namespace Support;

internal static partial class ElementFilters
{
    /// <summary>
    /// Each value goes to the sheet's parameter of the same id or name, as its storage type takes
    /// it; read-only parameters, parameters the sheet lacks and the skipped ids are left alone, and
    /// so are the number and the name, which the row holds itself and the job writes.
    /// </summary>
    public static void SetSheetParameters(Element sheet, IEnumerable<ParameterModel> parameters, ISet<long> skippedIds)
    {
        var sheetParameters = sheet.Parameters.Cast<Parameter>().ToList();
        foreach (var model in parameters)
        {
            var parameter = model.Find(sheetParameters);
            if (parameter == null || parameter.IsReadOnly || skippedIds.Contains(parameter.Id.Value)
                || parameter.Id.Value == (long)BuiltInParameter.SHEET_NUMBER || parameter.Id.Value == (long)BuiltInParameter.SHEET_NAME)
                continue;

            var value = model.Value;
            if (value == null)
                continue;
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    if (parameter.AsString() != value.StringValue)
                        parameter.Set(value.StringValue ?? string.Empty);
                    break;
                case StorageType.Integer:
                    if (value is ParameterIntegerValue integer)
                        parameter.Set(integer.IntegerValue);
                    else if (int.TryParse(value.StringValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out var number))
                        parameter.Set(number);
                    break;
                case StorageType.Double:
                    if (!string.IsNullOrEmpty(value.StringValue))
                        parameter.SetValueString(value.StringValue);
                    break;
                case StorageType.ElementId:
                    if (value is ParameterIdValue id && id.Id > 1)
                        parameter.Set(new ElementId(id.Id));
                    break;
            }
        }
    }
}
