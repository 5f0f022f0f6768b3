/*
 * Serializable intersection modes in which Crossing is 0 and therefore the default.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum IntersectionType
{
    Crossing,
    Vertex,
    Closest
}
