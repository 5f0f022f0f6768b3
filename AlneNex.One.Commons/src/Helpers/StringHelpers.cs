/*
 * String and system helpers: comparing fixed messages (equal after trimming, ignoring case),
 * joining path parts, opening an exported file, and the OS version for error reports.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace AlneNex.One.Commons.Helpers
{
    public static class StringHelpers
    {
        public static bool IsSameString(this string value, string other)
        {
            if (value == null || other == null) return value == other;
            return string.Equals(value.Trim(), other.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static string Combine(this string path, params string[] parts)
        {
            var all = new string[parts.Length + 1];
            all[0] = path;
            parts.CopyTo(all, 1);
            return Path.Combine(all);
        }

        /// <summary>
        /// Opens the file or folder in its default program when it exists.
        /// </summary>
        public static void LanhCheckFileExist(this string path)
        {
            if (File.Exists(path) || Directory.Exists(path))
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        public static string FormatOSVersion(this OperatingSystem operatingSystem)
        {
            return operatingSystem.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)");
        }
    }
}
