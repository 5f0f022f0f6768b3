/*
 * Serializable disciplines numbered from 0, unlike ReOrdering's Disciplines, which starts at 1.
 * Undefined (a category no discipline is known for) and Dynamo are listed by the categories window.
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
    General,
    Undefined,
    Dynamo
}
