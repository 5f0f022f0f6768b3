/*
 * Serializable disciplines numbered from 0, unlike ReOrdering's Disciplines, which starts at 1.
 */
using System;

namespace AlneNex.One.ParaManager.Models.Enums;

[Serializable]
public enum CategoryDiscipline
{
    Architecture,
    Structure,
    Mechanical,
    Electrical,
    Piping,
    Infrastructure,
    General
}
