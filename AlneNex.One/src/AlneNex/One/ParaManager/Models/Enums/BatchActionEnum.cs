/*
 * Batch actions on parameters, numbered 0 to 6 by position.
 */
namespace AlneNex.One.ParaManager.Models.Enums;

public enum BatchActionEnum
{
    Delete,
    Duplicate,
    Export_Excel,
    Import_Excel,
    Import_SharedParameter,
    Export_SharedParameter,
    Convert
}
