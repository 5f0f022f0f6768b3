/*
 * SheetGen's serializable save-or-update flag, a separate type from ReOrdering's SavingMode.
 */
using System;

namespace AlneNex.One.SheetGen.Models.Enums;

[Serializable]
public enum SavingMode
{
    Save,
    Update
}
