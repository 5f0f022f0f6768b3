/*
 * Selection operations: select, select between levels, or hide.
 */
namespace AlneNex.One.PointKit.Enums;

public enum SelectionOperation
{
    SELECT,
    SELECT_BETWEEN_LEVELS,
    HIDE
}
