/*
 * Static settings; applicationLogger reads PluginContext.PluginName only once, at type
 * initialisation.
 */
namespace Support
{
    internal static partial class AppSettings
    {
        public static string PluginSubfolder;
        internal static readonly FolderPaths applicationLogger = new FolderPaths("AlneNexOne", PluginContext.PluginName, PluginContext.LoggerInstance);
    }
}
