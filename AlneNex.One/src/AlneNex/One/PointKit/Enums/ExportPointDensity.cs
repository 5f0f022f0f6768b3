/*
 * Export point density levels; Low is 0 and therefore the default.
 */
namespace AlneNex.One.PointKit.Enums;

public enum ExportPointDensity
{
    Low,
    Medium,
    High
}
