/*
 * Derives display details from unit format options: the unit's label, the decimal places implied
 * by the rounding accuracy, the document's digit-grouping character, and a .NET custom numeric
 * format string built from a UnitOption.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Constants;

namespace AlneNex.One.Revit.Extensions;

public static class FormatOptionsExtensions
{
	public static string? GetUnitSymbol(this FormatOptions formatOptions)
    {
	    // Null comes back when the options cannot show a symbol or have an empty unit type id;
	    // otherwise the unit's label from LabelUtils.
	    if (formatOptions.CanHaveSymbol())
	    {
		    var unitTypeId = formatOptions.GetUnitTypeId();
		    if (!string.IsNullOrEmpty(unitTypeId.TypeId))
		    {
			    return LabelUtils.GetLabelForUnit(unitTypeId);
		    }
	    }

	    return null;
    }

	public static int GetDecimalPlaces(this FormatOptions formatOptions)
    {
	    var accuracy = formatOptions.Accuracy;
	    // Accuracy 0.01 gives -log10 = 2 places, 0.005 gives 2.3 truncated to 2, and 1 or more
	    // gives 0 after the Math.Max clamp; zero or negative accuracy also gives 0.
	    return accuracy <= 0 ? 0 : (int) Math.Max(0, -Math.Log10(accuracy));
    }

    public static string GetDigitGroupingSymbol(this Document doc)
    {
        var symbol = doc.GetUnits().DigitGroupingSymbol;
        // Comma, Space and Apostrophe map to their characters; every other value falls back to a
        // period.
        return symbol switch
        {
            DigitGroupingSymbol.Comma => ",",
            DigitGroupingSymbol.Space => " ",
            DigitGroupingSymbol.Apostrophe => "'",
            _ => "."
        };
    }

    public static string GetFormatString(UnitOption unitOptions)
    {
        
	    var symbol = unitOptions.UnitSymbol;
	    // An empty result means no format string: measurable specs, and options with neither a
	    // symbol nor grouping.
	    if(unitOptions.IsMeasurableSpec || (string.IsNullOrEmpty(symbol) && !unitOptions.UseDigitGrouping)) return "";

	    if (unitOptions.RemoveUnitSymbol)
	    {
		    symbol = "";
	    }
	    
	    var integerPattern = unitOptions.UseDigitGrouping ? "#,##0" : "0";

	    if (string.IsNullOrEmpty(symbol))
	    {
		    return unitOptions.DecimalPlaces > 0 ? $"{integerPattern}.{new string('0', unitOptions.DecimalPlaces)}" : integerPattern;
	    }

	    // The symbol goes in double quotes, a literal in .NET format strings, after a space;
	    // grouping, 2 places and symbol m give #,##0.00 "m".
	    var symbolSuffix = " \"" + symbol + "\"";
	    // The inch test runs first, so an inch symbol never reaches the feet-and-fractional
	    // branch, which swaps the quoted form for the symbol escaped by a backslash, with no
	    // space.
	    if (unitOptions.IsInch())
	    {
		    symbolSuffix = " '" + symbol + "'";
	    }
		else if (unitOptions.IsFeetAndFractional)
		{
			symbolSuffix = "\\" + symbol;
		}
	    
	    return unitOptions.DecimalPlaces <= 0 ? integerPattern + symbolSuffix : integerPattern + "." + new string('0', unitOptions.DecimalPlaces) + symbolSuffix;
    }
}
