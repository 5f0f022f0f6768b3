/*
 * Whether grouped parameter values vary or are aligned.
 */
namespace AlneNex.One.ParaManager.Models.Enums;

public enum ParameterGroupAction
{
    ValuesVary,
    ValuesAligned,
    Update = ValuesVary,
    None = ValuesVary,
    PinOnly = ValuesAligned
}
