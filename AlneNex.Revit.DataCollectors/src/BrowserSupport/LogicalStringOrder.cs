/*
 * Stand-in for the Windows shell's StrCmpLogicalW where shlwapi.dll is not there (the test machine):
 * digit runs compare by their number, everything else case-insensitively, so "A2" sorts before "A10".
 */
using System;

namespace BrowserSupport;

internal static class LogicalStringOrder
{
  public static int Compare(string x, string y)
  {
    if (x is null || y is null) return x is null ? (y is null ? 0 : -1) : 1;
    int i = 0, j = 0;
    while (i < x.Length && j < y.Length)
    {
      if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
      {
        int si = i, sj = j;
        while (i < x.Length && char.IsDigit(x[i])) i++;
        while (j < y.Length && char.IsDigit(y[j])) j++;
        var a = x.Substring(si, i - si).TrimStart('0');
        var b = y.Substring(sj, j - sj).TrimStart('0');
        if (a.Length != b.Length) return a.Length < b.Length ? -1 : 1;
        int digits = string.CompareOrdinal(a, b);
        if (digits != 0) return Math.Sign(digits);
        continue;
      }
      int c = string.Compare(x[i].ToString(), y[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
      if (c != 0) return Math.Sign(c);
      i++; j++;
    }
    return Math.Sign((x.Length - i) - (y.Length - j));
  }
}
