/*
 * Trace lines at the start and end of a view model step, naming the method (written from the view
 * model that calls them); debug builds only.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace AlneNex.One.OneParameter.Helpers
{
    internal static class Debug
    {
        [Conditional("DEBUG")]
        internal static void WriteCaller([CallerMemberName] string memberName = "") =>
            System.Diagnostics.Debug.WriteLine($"{memberName} started");

        [Conditional("DEBUG")]
        internal static void WriteCallerEnd([CallerMemberName] string memberName = "") =>
            System.Diagnostics.Debug.WriteLine($"{memberName} finished");
    }
}
