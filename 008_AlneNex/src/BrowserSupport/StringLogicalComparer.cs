/*
 * Orders strings naturally, so "Level 2" sorts before "Level 10".
 */
using System.Collections.Generic;

namespace BrowserSupport;

internal class StringLogicalComparer : IComparer<string>
{
  public int Compare(string x, string y)
  {
    return NativeMethods.StrCmpLogicalW(x, y);
  }
}
