/*
 * Points to RecentResetParameters.xml in the same add-in sub-folder that ConfigPaths supplies for
 * the preferences file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.VisualizeFeature.Utilities;


namespace Support;

internal static class RecentResetStore
{
    private static int maxLength;
    private static string recentResetParametersFileName;
    private static string RecentResetParametersPath => Path.Combine(ConfigPaths.CurrentFolderHandler.AlneNexAppSubFoldersPath, "RecentResetParameters.xml");

    /// <summary>
    /// The reset parameters last chosen for the category key, most recent first; none when nothing
    /// was stored for it.
    /// </summary>
    internal static List<ResetParameter> GetResetParameterForProjInfo(string category)
    {
        var entries = XMLUtility.DeserialiseInfo<List<RecentResetParametersEntry>>(RecentResetParametersPath);
        return entries?.FirstOrDefault(e => e.Category == category)?.Parameters ?? new List<ResetParameter>();
    }

    /// <summary>
    /// Puts the chosen reset parameters first in the category key's recent list and stores it.
    /// </summary>
    internal static void LoadResetParameterForProjInfo(string category, List<ResetParameter> parameters)
    {
        var entries = XMLUtility.DeserialiseInfo<List<RecentResetParametersEntry>>(RecentResetParametersPath) ?? new List<RecentResetParametersEntry>();
        var entry = entries.FirstOrDefault(e => e.Category == category);
        if (entry is null) entries.Add(entry = new RecentResetParametersEntry { Category = category });
        entry.Parameters = parameters.Concat(entry.Parameters.Where(p => parameters.All(c => c.Id != p.Id))).ToList();
        Directory.CreateDirectory(Path.GetDirectoryName(RecentResetParametersPath));
        XMLUtility.SerialiseInfo(entries, RecentResetParametersPath);
    }
}
