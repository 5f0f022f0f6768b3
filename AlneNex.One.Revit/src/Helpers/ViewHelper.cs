/*
 * Removes every character found in ViewConstants.InvalidViewNameCharacters from a view name and
 * keeps the remaining characters in their original order.
 */
using System;
using System.Linq;

namespace AlneNex.One.Revit.Helpers
{
    public static class ViewHelper
    {
        public static string RemoveInvalidChars(string viewName)
        {
            return string.Concat(viewName.Where(c => !ViewConstants.InvalidViewNameCharacters.Contains(c)));
        }


    }
}
