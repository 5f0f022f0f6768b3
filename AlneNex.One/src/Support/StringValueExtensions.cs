/*
 * Recognises two marker strings while ignoring case; a null input matches neither and returns
 * false. Surrounding spaces are not ignored, so callers must trim first.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Revit.Extensions;
using AlneNex.One.SheetLink.Models;
using System;

namespace Support
{
    internal static class StringValueExtensions
    {
        public static bool IsNoneValue(this string value)
        {
            return string.Equals(value, "Common-None", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsByCategoryValue(this string value)
        {
            return string.Equals(value, "Common-ByCategory", StringComparison.OrdinalIgnoreCase);
        }
    }
}
