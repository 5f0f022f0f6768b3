/*
 * ParaManager change states: the same order as ReOrdering's, with UpdateType added at 5.
 */
using System;

namespace AlneNex.One.ParaManager.Core.Models.Enums;

[Serializable]
public enum UpdateStates
{
    ToCreate,
    New = ToCreate,
    ToDelete,
    ToDuplicate,
    Existing,
    Modified,
    UpdateType,
    Missed
}
