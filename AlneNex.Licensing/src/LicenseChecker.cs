/*
 * Static entry points that look up a plugin's service provider by name through LicenseLoader, then
 * either query its ILicenseManager for license state or forward to the overloads that take a
 * provider. The name-based methods differ in how they handle a missing provider.
 */
using System;
using AlneNex.Licensing.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace AlneNex.Licensing;

public static partial class LicenseChecker
{
    public static int DaysRemaining(IServiceProvider serviceProvider)
    {
        var licenseManager = serviceProvider.GetService<ILicenseManager>();
        // When there is no license, the result is -1 rather than a day count.
        int? daysRemaining = licenseManager!.GetLicense()?.DaysRemaining();
        return daysRemaining ?? -1;
    }

    public static void Logout(IServiceProvider serviceProvider)
    {
        var licenseManager = serviceProvider.GetService<ILicenseManager>();
        licenseManager!.Logout();
    }

    public static bool IsTrial(IServiceProvider serviceProvider)
    {
        var licenseManager = serviceProvider.GetService<ILicenseManager>();
        // A missing license counts as not a trial.
        return licenseManager!.GetLicense()?.IsTrial() == true;
    }

    public static bool IsLicenseValid(string pluginName)
    {
        var serviceProvider = LicenseLoader.GetServicePoviderByName(pluginName);
        // Returns false for an unknown plugin name before IsValid is called, whereas
        // IsValid(string) passes the lookup result on without checking it.
        return serviceProvider != null && IsValid(serviceProvider);
    }

    public static bool IsValid(string pluginName)
    {
        var serviceProvider = LicenseLoader.GetServicePoviderByName(pluginName);
        return IsValid(serviceProvider);
    }

    public static void ShowDaysRemaining(string pluginName)
    {
        var serviceProvider = LicenseLoader.GetServicePoviderByName(pluginName);
        var configuration = serviceProvider.GetService<Configuration>();
        // After one trial notice the flag on this Configuration is cleared, so later calls show
        // nothing. Non-trial licenses leave the flag set.
        if (configuration!.CanShowDaysRemaining)
        {
            if (IsTrial(serviceProvider))
            {
                ShowDaysRemaining(serviceProvider);
                configuration.CanShowDaysRemaining = false;
            }
        }
    }

    public static void Login(string pluginName)
    {
        var serviceProvider = LicenseLoader.GetServicePoviderByName(pluginName);
        if (serviceProvider != null)
        {
            Login(serviceProvider);
        }
    }

    public static void Logout(string pluginName)
    {
        var serviceProvider = LicenseLoader.GetServicePoviderByName(pluginName);
        Logout(serviceProvider);
    }
}
