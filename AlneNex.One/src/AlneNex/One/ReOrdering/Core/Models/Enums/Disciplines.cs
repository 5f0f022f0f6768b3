/*
 * Serializable disciplines numbered 1–7, so the default 0 is not a named member.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum Disciplines
{
    Architecture = 1,
    Structure = 2,
    Mechanical = 3,
    Electrical = 4,
    Piping = 5,
    Infrastructure = 6,
    General = 7
}
