/*
 * Where PointKit keeps its configuration files: a PointKit folder in the add-in's local
 * application data folder, made when it is first asked for.
 */
using System.IO;
using AlneNex.One.Commons.Core;

namespace Support
{
    internal static partial class AppSettings
    {
        internal static string ConfigurationFolder => Directory.CreateDirectory(Path.Combine(AlneNexApplication.LocalAppDataFolder, "PointKit")).FullName;
    }
}
