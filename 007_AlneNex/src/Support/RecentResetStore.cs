/*
 * Points to RecentResetParameters.xml in the same add-in sub-folder that ConfigPaths supplies for
 * the preferences file.
 */
using System.IO;

namespace Support;

internal static class RecentResetStore
{
    private static int maxLength;
    private static string recentResetParametersFileName;
    private static string RecentResetParametersPath => Path.Combine(ConfigPaths.CurrentFolderHandler.AlneNexAppSubFoldersPath, "RecentResetParameters.xml");
}
