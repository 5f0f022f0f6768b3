/*
 * Finds the folder of the loaded loader assembly so commands can locate their files. If it is not
 * found, it falls back to a folder the caller passes in, or else to this assembly's own folder.
 * The loader's name is read once from assembly metadata when the class first initialises.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;

public static class ExternalCommandHelper
{
    static string _value;
    /// <summary>
    /// A missing key throws during type initialisation, so every first use of the class fails.
    /// </summary>
    private static readonly string LoaderAssemblyName = LoadMetadataValue("LoaderAssemblyName");
    public static string GetLocation(string addinAssemblyLocation = null)
    {
        addinAssemblyLocation ??= System.IO.Path.GetDirectoryName(typeof(ExternalCommandHelper).Assembly.Location);
        // A match also needs the type AlneNex.Loader.Main, checked case-sensitively without
        // throwing.
        var loaderAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name.Equals(LoaderAssemblyName, StringComparison.OrdinalIgnoreCase) && (a.GetType("AlneNex.Loader.Main", false, false) != null));
        var loaderDirectory = loaderAssembly != null ? Path.GetDirectoryName(loaderAssembly.Location) : string.Empty;
        return !string.IsNullOrWhiteSpace(loaderDirectory) ? loaderDirectory : addinAssemblyLocation;
    }

    /// <summary>
    /// Path of the loader assembly whose proxy classes the ribbon buttons name.
    /// </summary>
    public static string GetLoaderAssemblyPath()
    {
        return Path.Combine(GetLocation(), LoaderAssemblyName + ".dll");
    }

    private static string LoadMetadataValue(string key)
    {
        var value = typeof(ExternalCommandHelper).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == key)?.Value;

        if (string.IsNullOrWhiteSpace(value))
            throw new InvalidOperationException($"Assembly metadata '{key}' is missing; ensure it is baked into the project which implements {nameof(ExternalCommandHelper)}.");

        return value;
    }
}
