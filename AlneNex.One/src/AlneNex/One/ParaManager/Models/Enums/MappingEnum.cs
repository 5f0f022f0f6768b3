/*
 * Mapping kind: Type (0 and the default), Instance or Other.
 */
namespace AlneNex.One.ParaManager.Models.Enums;

public enum MappingEnum
{
    Type,
    Instance,
    Other
}
