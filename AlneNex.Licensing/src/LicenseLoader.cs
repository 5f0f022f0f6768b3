/*
 * Finds the service provider that Startup.Initialize built for a plugin, or null when that plugin
 * has not been initialized (or its start failed).
 */
using System;

namespace AlneNex.Licensing;

public static class LicenseLoader
{
    public static IServiceProvider GetServicePoviderByName(string pluginName)
    {
        try
        {
            return Startup.GetPluginServiceProvider(pluginName);
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }
}
