/*
 * Serializable mode flag: Save is 0 and the default, Update is 1.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum SavingMode
{
    Save,
    Update
}
