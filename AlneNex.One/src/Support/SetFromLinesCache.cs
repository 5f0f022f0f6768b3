/*
 * Declares two private static counters, starting at zero and one.
 */
using AlneNex.One.SheetLink.Models;

namespace Support
{
    static class SetFromLinesCache
    {
        static int counter = 0;
        static int offset = 1;
    }
}
