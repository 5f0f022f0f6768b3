/*
 * Why a section box could not be built from the selection.
 */
namespace AlneNex.One.Revit.SectionBox.Enums;

public enum SelectionErrorTypes
{
    NoElementsSelected,
    NoValidElementsSelected
}
