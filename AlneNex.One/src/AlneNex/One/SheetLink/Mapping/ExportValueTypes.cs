/*
 * What the values of an export column are: free values, or references to elements, worksets,
 * categories or enumerated choices.
 */
namespace AlneNex.One.SheetLink.Mapping
{
    public enum ExportValueTypes
    {
        Value,
        Element,
        Workset,
        Category,
        Enum,
        StringWithId
    }
}
