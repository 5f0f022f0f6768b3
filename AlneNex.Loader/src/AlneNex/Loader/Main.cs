/*
 * Supplies the application class that Revit starts. Its configuration is built once from metadata
 * compiled into the loader assembly. Both lifecycle callbacks pass that same configuration and
 * Revit's application object to HostBridge.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using AddinHost;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.Loader;

/// <summary>
/// Revit host entry (add-in manifest points here). Forwards lifecycle to the isolated add-in.
/// </summary>
public sealed class Main : IExternalApplication
{
    /// <summary>
    /// This runs in the type initializer, so a missing key surfaces as a
    /// TypeInitializationException the first time Main is used. The add-in assembly name is passed
    /// in the pluginName position, which also becomes the add-in assembly name and the load context
    /// name.
    /// </summary>
    private static readonly AddinConfiguration Configuration = AddinConfiguration.CreateFor<Main>(
        GetRequiredAssemblyMetadataValue("IsolatedAddinAssemblyName"),
        GetRequiredAssemblyMetadataValue("IsolatedDependenciesFolderName"),
        isolatedApplicationFullClassName: GetRequiredAssemblyMetadataValue("IsolatedApplicationFullClassName"));

    public Result OnStartup(UIControlledApplication application)
    {
        return HostBridge.OnStartup(Configuration, application);
    }

    public Result OnShutdown(UIControlledApplication application)
    {
        return HostBridge.OnShutdown(Configuration, application);
    }

    private static string GetRequiredAssemblyMetadataValue(string metadataKey)
    {
        var metadataValue = typeof(Main).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(attribute => attribute.Key == metadataKey)
            ?.Value;

        // A key that is absent, null, empty or whitespace-only fails here in the same way.
        if (string.IsNullOrWhiteSpace(metadataValue))
        {
            throw new InvalidOperationException(
                "Assembly metadata '" + metadataKey + "' is missing; ensure it is baked into the project that compiles this loader assembly.");
        }

        return metadataValue;
    }
}
