/*
 * A plugin's own folder among the add-in's per-user folders: LocalApplicationData\<company>\<plugin>
 * (AlneNexAppSubFoldersPath), made when first asked for. A failure to make it goes to the logger
 * given, when one is.
 */
using System;
using System.IO;
using System.Reflection;
using AlneNex.One.Commons.Interfaces;

namespace Support
{
    internal class FolderPaths
    {
        private readonly string companyFolder;
        private readonly string pluginName;
        private readonly ICustomLogger logger;

        internal FolderPaths(string companyFolder, string pluginName, ICustomLogger logger)
        {
            this.companyFolder = companyFolder ?? string.Empty;
            this.pluginName = pluginName ?? string.Empty;
            this.logger = logger;
        }

        internal FolderPaths(string companyFolder, string pluginName, Assembly assembly) : this(companyFolder, pluginName, (ICustomLogger)null)
        {
        }

        internal string AlneNexAppSubFoldersPath
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), companyFolder, pluginName);
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception ex)
                {
                    logger?.LogError(ex);
                }

                return path;
            }
        }
    }
}
