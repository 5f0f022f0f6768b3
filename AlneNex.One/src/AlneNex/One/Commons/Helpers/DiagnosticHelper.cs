/*
 * Writes assembly diagnostics to the given logger. For a type, it logs the file version and path
 * of the assembly that defines it, then those of a DLL with the same name beside the executing
 * assembly. Comparing the two entries shows whether the loaded copy and the copy in the plugin
 * folder match.
 */
using AlneNex.One.Commons.Interfaces;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace AlneNex.One.Commons.Helpers
{
    /// <summary>
    /// Helper class for plugin diagnostics
    /// </summary>
    public static class DiagnosticHelper
    {
        /// <summary>
        /// Determines the path and version of a specified assembly
        /// </summary>
        /// <param name="type">Type from the assembly to check</param>
        /// <param name="logger">Logger instance</param>
        public static void LogAssemblyFileVersion(Type type, ICustomLogger logger)
        {
            // Any exception, for example from reflection or path handling, is logged through
            // LogError and not rethrown.
            try
            {
                var typeAssembly = type.Assembly;
                string location = typeAssembly.Location;
                logger.TryLogInfo($"Checking for assembly of type: {type}");
                LogFileVersion(location, logger);

                //check for dlls in the plugin DLL location
                var rootPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The file name comes from the assembly's simple name, so a type in Foo.Core is
                // looked for as Foo.Core.dll in the executing assembly's folder.
                var pluginAssemblyPath = $"{typeAssembly.GetName().Name}.dll";
                var fullPath = Path.Combine(rootPath, pluginAssemblyPath);

                logger.TryLogInfo($"Checking for plugin assembly");
                LogFileVersion(fullPath, logger);
            }
            catch (Exception ex)
            {
                logger.LogError(ex);
            }
        }

        /// <summary>
        /// Determines the path and version of the requested file
        /// </summary>
        /// <param name="location">Path of the assembly</param>
        /// <param name="logger">Logger instance</param>
        private static void LogFileVersion(string location, ICustomLogger logger)
        {
            // Location is empty for assemblies loaded from bytes, which ends in the not-found
            // branch. FileVersion reads the file's version resource, which can differ from the
            // assembly version.
            if (!string.IsNullOrEmpty(location) && File.Exists(location))
            {
                string version = FileVersionInfo.GetVersionInfo(location).FileVersion;
                logger.TryLogInfo($"Assembly file version: {version}");
                logger.TryLogInfo($"Assembly location: {location}");
            }
            else
            {
                logger.TryLogInfo($"Assembly not found at: {location}");
            }
        }
    }
}
