/*
 * The edition PointKit runs as and the import-in-progress mark. The edition is not an enterprise
 * one unless a setting says so; the mark is raised while a drawing is being imported into a new
 * family and lowered once the import is done.
 */
namespace Support
{
    internal static class SettingsManager
    {
        internal static bool IsEnterpriseVersion { get; set; }
    }

    internal static class ConfigFileHandler
    {
        internal static bool ImportInProgress { get; private set; }

        internal static void IsImportInProgress(bool isInProgress)
        {
            ImportInProgress = isInProgress;
        }
    }
}
