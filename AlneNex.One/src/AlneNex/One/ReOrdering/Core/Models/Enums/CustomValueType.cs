/*
 * Serializable kinds of custom value, numbered 1–5, so the default 0 names none.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum CustomValueType
{
    Parameter = 1,
    Counter = 2,
    CustomField = 3,
    ProjectInformation = 4,
    StartStep = 5

}
