/*
 * SheetGen's validation severity, a separate type from the other ErrorType enums.
 */
namespace AlneNex.One.SheetGen.UI.ValidationRules;
public enum ErrorType
{
    Error,
    Warning
}
