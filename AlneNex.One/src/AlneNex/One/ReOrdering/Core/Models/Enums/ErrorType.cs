/*
 * Serializable severity in which Error is 0 and therefore the default.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models.Enums;

[Serializable]
public enum ErrorType
{
    Error,
    Warning
}
