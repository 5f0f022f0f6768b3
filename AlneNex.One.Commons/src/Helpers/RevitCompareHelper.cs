/*
 * Host versions the add-in runs in. The add-in targets .NET 8, which Revit uses from 2025 on. The
 * version strings are compared as text, so "2026" and a preview such as "2026a" pass while "2024"
 * and "" do not.
 */
using System;

namespace AlneNex.One.Commons.Helpers
{
    public static class RevitCompareHelper
    {
        public const string MinimumVersion = "2025";

        public static bool IsValidRevit(string versionNumber)
        {
            return !string.IsNullOrEmpty(versionNumber)
                && string.Compare(versionNumber, MinimumVersion, StringComparison.Ordinal) >= 0;
        }
    }
}
