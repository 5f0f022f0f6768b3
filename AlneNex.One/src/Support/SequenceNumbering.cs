/*
 * Holds one numbering sequence's settings: start text, step, prefix, suffix and leading-zero
 * setting. Create builds them from raw user text.
 */
using AlneNex.One.Commons.Extensions;
using AlneNex.One.ReOrdering.Core.Models;

namespace Support;

internal sealed class SequenceNumbering
{
    private LeadingZero _leadingZero;
    private long _step = 1L;
    private string _prefix = string.Empty;
    private string _suffix = string.Empty;
    private string _startValue = "1";

    public long Step
    {
        get => _step;
        set => _step = value;
    }

    public string Prefix
    {
        get => _prefix;
        set => _prefix = value;
    }

    public string Suffix
    {
        get => _suffix;
        set => _suffix = value;
    }

    public string StartValue
    {
        get => _startValue;
        set => _startValue = value;
    }

    public LeadingZero LeadingZero
    {
        get => _leadingZero;
        set => _leadingZero = value;
    }

    /// <summary>
    /// The rule that builds each value around its number; null numbers between prefix and suffix.
    /// </summary>
    public Rule Rule { get; set; }


    public static SequenceNumbering Create(string value, string multiplier, string prefix, string suffix)
    {
        long result = 1L;
        if (!string.IsNullOrEmpty(multiplier))
        {
            // A non-numeric multiplier makes TryParse leave zero, which the next check turns into
            // 1, as it does for zero or negative steps. For example, "abc" or "-2" give a step of
            // 1, "3" gives 3, and null or empty gives 1.
            long.TryParse(multiplier, out result);
        }

        if (result <= 0)
        {
            result = 1L;
        }

        // Null inputs become "1" or empty text, so later concatenation never meets null. The
        // leading-zero setting is derived from the same start text.
        return new SequenceNumbering
        {
            StartValue = value ?? "1",
            Step = result,
            Prefix = prefix ?? string.Empty,
            Suffix = suffix ?? string.Empty,
            LeadingZero = LeadingZero.FromString(value ?? "1")
        };
    }
}
