/*
 * Holds zero-padding settings for numbering. FromString fills only ZeroCount and leaves HasZero
 * and Value at their defaults.
 */
using System;

namespace AlneNex.One.ReOrdering.Core.Models;

public class LeadingZero
{
    #region Private Fields

    private bool _hasZero;
    private int _zeroCount;
    private string _value;

    #endregion Private Fields

    #region Public Constructors

    public LeadingZero()
    {
    }

    #endregion Public Constructors

    #region Public Properties

    public bool HasZero { get => _hasZero; set => _hasZero = value; }

    public int ZeroCount { get => _zeroCount; set => _zeroCount = value; }

    public string Value { get => _value; set => _value = value; }

    #endregion Public Properties

    #region Internal Methods

    internal static LeadingZero FromString(string value)
    {
        value ??= "0";

        var result = new LeadingZero();

        if (Int64.TryParse(value, out long longValue))
        {
            // Width is the character count of an integer string without its minus sign. "007"
            // gives 3, "-12" gives 2, and null becomes "0", giving 1. Non-numeric text leaves the
            // count at 0.
            if (longValue < 0) result.ZeroCount = value.Length - 1;
            else result.ZeroCount = value.Length;
        }

        return result;
    }

    #endregion Internal Methods
}
