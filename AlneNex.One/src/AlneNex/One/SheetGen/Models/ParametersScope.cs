/*
 * Parameter scope: Sheets is 0 and the default, Placeholders is 1.
 */
namespace AlneNex.One.SheetGen.Models;
public enum ParametersScope
{
    Sheets,
    Placeholders
}
