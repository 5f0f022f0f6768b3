/*
 * Text helpers of the tool's view models: a blank text counts as no text, and the folder of the
 * open project (the temporary folder while it is unsaved) is where its exports go.
 */
using System.IO;
using AlneNex.One.Commons.Models;

namespace AlneNex.One.Commons.Utilities
{
    public static class TextExtensions
    {
        public static bool IsNull(this string value) => string.IsNullOrWhiteSpace(value);

        public static string UpdatePath(this DocumentContext context)
        {
            var projectPath = context?.Document?.PathName;
            return string.IsNullOrEmpty(projectPath) ? Path.GetTempPath() : Path.GetDirectoryName(projectPath);
        }
    }
}
