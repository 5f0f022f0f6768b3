/*
 * Document facts the filter command reads before it rebuilds its caches (written from its caller):
 * the title that tells one project from another, and whether the file is a numbered backup copy.
 */
using System.IO;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;

namespace AlneNex.One.OneFilter
{
    internal static class OneFilterApp
    {
        /// <summary>
        /// The document's title, or an empty string for no document.
        /// </summary>
        internal static string ProjectInfoTitle(Document doc)
        {
            return doc?.Title ?? string.Empty;
        }

        /// <summary>
        /// True when the file name ends in a backup number, as in "Project.0003.rvt".
        /// </summary>
        internal static bool IsBackup(Document doc)
        {
            var fileName = Path.GetFileName(doc?.PathName ?? string.Empty);
            return Regex.IsMatch(fileName, @"\.\d{4}\.(rvt|rfa|rte|rft)$", RegexOptions.IgnoreCase);
        }
    }
}
