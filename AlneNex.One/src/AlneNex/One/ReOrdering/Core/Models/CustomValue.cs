/*
 * Serializable custom values that default to valid and Parameter type. CounterCustomValue adds a
 * starting number kept as text.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using System;

namespace AlneNex.One.ReOrdering.Core.Models;

[Serializable]
public class CustomValue : ModelBase
{
    public bool IsValid { get; set; } =
        true;

    public CustomValueType Type { get; set; } = CustomValueType.Parameter;

    public string Value { get; set; }

    public long Id { get; set; }
}

[Serializable]
public class CounterCustomValue : CustomValue
{
    public string StartingNumber { get; set; }
}
