/*
 * Orders strings naturally, so "Level 2" sorts before "Level 10".
 */
using System;
using System.Collections.Generic;

namespace BrowserSupport;

internal class StringLogicalComparer : IComparer<string>
{
  public int Compare(string x, string y)
  {
    return OperatingSystem.IsWindows() ? NativeMethods.StrCmpLogicalW(x, y) : LogicalStringOrder.Compare(x, y);
  }
}
