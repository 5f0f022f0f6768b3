/*
 * The buffer as the user sees it: lengths shown and read in the document's length units. A value
 * is kept in internal units and shown formatted for display; typed text is parsed back, with the
 * parser's message when it cannot be read. Text that does not read as a plain length but holds
 * arithmetic (as "1000+500" does) is a formula and gets the formula prefix "=".
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;

namespace AlneNex.One.SectionBox.Operations;

public static class DocumentUnitOperations
{
    private const string FormulaPrefix = "=";
    private static readonly char[] FormulaOperators = { '+', '-', '*', '/', '^', '(', ')' };

    public static string GetUnitSymbol(this Document document)
    {
        return FormatOptionsExtensions.GetUnitSymbol(document.GetUnits().GetFormatOptions(SpecTypeId.Length));
    }

    public static string ToFormattedString(this Document document, double internalValue)
    {
        return UnitFormatUtils.Format(document.GetUnits(), SpecTypeId.Length, internalValue, false);
    }

    public static bool TryParseAndConvert(this Document document, string text, out double internalValue, out string errorMessage)
    {
        return UnitFormatUtils.TryParse(document.GetUnits(), SpecTypeId.Length, text, out internalValue, out errorMessage);
    }

    public static bool TryAddFormulaPrefix(this Document document, string text, out string prefixedText)
    {
        prefixedText = text;
        if (string.IsNullOrWhiteSpace(text) || text.StartsWith(FormulaPrefix)) return false;
        // An operator only after the first character, so a negative number such as "-5" stays as
        // typed.
        if (text.IndexOfAny(FormulaOperators, 1) < 0 || document.TryParseAndConvert(text, out _, out _)) return false;

        prefixedText = FormulaPrefix + text;
        return true;
    }
}
