/*
 * Serializable three-level health result for a family check, from Valid to Invalid.
 */
using System;

namespace AlneNex.One.FamilyReviser.FamilyReviser.Enums
{
    [Serializable]
    public enum FamilyHealthStatus
    {
        Valid,
        Warning,
        Invalid
    }
}
