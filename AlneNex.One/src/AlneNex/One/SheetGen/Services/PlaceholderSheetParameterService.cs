/*
 * Fills parameters on placeholder sheets: the base class applies the user's selected values first,
 * then placeholders with neither a sheet nor a template sheet receive fixed defaults. The
 * defaults table maps built-in parameters to strings built once at type initialization, so its
 * dated entry keeps the value it had then, formatted with the short date pattern "d".
 */
namespace AlneNex.One.SheetGen.Services;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

/// <summary>
/// PlaceholderSheetParameterService class
/// </summary>
/// <param name="document">Document</param>
public class PlaceholderSheetParameterService(Document document) : SheetParameterServiceBase<PlaceholderSheet>(document), IPlaceholderSheetParameterService
{
    #region Public Static Fields

    /// <summary>
    /// Default values for plugin-created placeholder sheet parameters.
    /// </summary>
    public static readonly ReadOnlyDictionary<BuiltInParameter, string> DefaultParameterValues = new(new Dictionary<BuiltInParameter, string>
    {
        [(BuiltInParameter)(-1007407)] = Support.Holder3123.bwwh(),
        [(BuiltInParameter)(-1007408)] = Support.gmy.bids(),
        [(BuiltInParameter)(-1007405)] = Support.dhk.bbiq(),
        [(BuiltInParameter)(-1007404)] = Support.SingletonHolder3944.ccms(),
        [(BuiltInParameter)(-1006322)] = DateTime.Now.ToString("d", CultureInfo.CurrentCulture),
    });

    #endregion

    #region Public Methods

    /// <summary>
    /// Ensures sheet parameters exist and sets values
    /// </summary>
    /// <param name="sheet">Sheet</param>
    /// <param name="selectParameters">Selected parameters</param>
    public override void EnsureAndPopulate(PlaceholderSheet sheet, IEnumerable<SelectionParameter> selectParameters)
    {
        // The base call runs first, so selected values are written before defaults, which then
        // overwrite only the parameters that pass the filter in AssignDefaultParameterValues.
        base.EnsureAndPopulate(sheet, selectParameters);

        // Defaults apply only when both values are zero or negative; 0 and -1 qualify, while 5 and
        // 0 do not.
        if (sheet.SheetId <= 0 && sheet.TemplateSheetId <= 0)
            AssignDefaultParameterValues(sheet);
    }

    /// <summary>
    /// Assigns default values to sheet parameters
    /// </summary>
    /// <param name="sheet">Placeholder sheet</param>
    public void AssignDefaultParameterValues(PlaceholderSheet sheet)
    {
        // Keeps parameters whose built-in id is a key of DefaultParameterValues, then narrows them
        // to those with no value yet; both queries are lazy and are re-evaluated each time they
        // are enumerated.
        var parameters = sheet.Parameters.Where(p => p.Parameter != null && DefaultParameterValues.ContainsKey(p.Parameter.Builtin())); var filteredParameters = parameters.Where(p => string.IsNullOrEmpty(p.Value?.StringValue));

        // Any() runs the filter once before the loop runs it again.
        if (!filteredParameters.Any()) return;

        foreach (var param in filteredParameters)
        {
            var builtInParameter = param.Parameter.Builtin();
            ParameterStringValue value = new();
            // The dictionary lookup cannot miss, because the first filter kept only parameters
            // whose id is a key; the string is wrapped in a fresh ParameterStringValue for each
            // parameter.
            value.StringValue = DefaultParameterValues[builtInParameter];
            param.Value = value;
        }
    }

    #endregion
}
