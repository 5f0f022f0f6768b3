/*
 * Serializable enums that describe a parameter filter rule: the kind of value compared, how rules
 * combine, the comparison operator, and whether type parameters, instance parameters or both are
 * checked.
 */
using System;

namespace AlneNex.One.OneFilter.Enums
{
    [Serializable]
    public enum FilterTypes
    {
        None,
        NumberFilter,
        StringFilter,
        YesOrNo,
        StringAsNumber
    }

    [Serializable]
    public enum LogicalConditions
    {
        And,
        Or
    }

    [Serializable]
    public enum ParamValueFilters
    {
        Equals,
        DoesNotEqual,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        Contains,
        DoesNotContain,
        BeginsWith,
        DoesNotBeginWith,
        EndsWith,
        DoesNotEndWith
    }

    [Serializable]
    public enum ParameterFilterTypes
    {
        Type,
        Instance,
        Both,
        None
    }
}
