/*
 * Serializable change states numbered by position, from ToCreate at 0 to Modified at 4.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum UpdateStates
{
    ToCreate,
    ToDelete,
    ToDuplicate,
    Existing,
    Modified
}
