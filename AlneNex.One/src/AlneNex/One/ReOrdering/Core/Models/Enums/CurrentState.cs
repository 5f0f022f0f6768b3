/*
 * Serializable scope with explicit values 1–3, so the default value 0 names no member.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum CurrentState
{
    WholeModel = 1,
    ActiveView = 2,
    Selection = 3
}
