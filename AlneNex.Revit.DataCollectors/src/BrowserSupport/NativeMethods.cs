/*
 * Declares the Windows string comparison that treats digit runs as numbers.
 */
using System.Runtime.InteropServices;

namespace BrowserSupport;

internal static class NativeMethods
{
  [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
  public static extern int StrCmpLogicalW(string psz1, string psz2);
}
