/*
 * Where a parameter is stored: project, family, shared or built-in.
 */
namespace AlneNex.One.ParaManager.Models.Enums;

public enum ParametersStorgeEnum
{
    ProjectParameter,
    FamilyParameter,
    SharedParameter,
    BuiltIn,
    NoValue,
    GlobalParameter
}
