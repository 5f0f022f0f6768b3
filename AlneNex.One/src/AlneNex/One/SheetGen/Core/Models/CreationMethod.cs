/*
 * Internal choice among three creation methods, with DirectDuplicate as 0 and the default.
 */
namespace AlneNex.One.SheetGen.Core.Models;
internal enum CreationMethod
{
    DirectDuplicate,
    HidingTemplate,
    Normal
}
