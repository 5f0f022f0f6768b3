/*
 * Holds the rules file name and the folder handler whose sub-folder path the preferences and reset
 * stores build on.
 */
using System.Reflection;

namespace Support;

internal static class ConfigPaths
{
    internal static string RulesFileName { get; set; } = "Rules.xml";
    internal static FolderPaths CurrentFolderHandler { get; set; } = new("AlneNexOne", "ReOrdering", Assembly.GetExecutingAssembly());
}
