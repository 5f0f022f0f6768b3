/*
 * Kind of a view/sheet set item, with View as 0 and the default.
 */
namespace AlneNex.One.SheetGen.Models;
public enum ViewSheetSetItemType
{
    View,
    Sheet
}
