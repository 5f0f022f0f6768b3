/*
 * The LicenseChecker members that work on a plugin's service provider and that the by-name members
 * hand on to: the licence check itself and the login window's screens.
 */
using System;
using AlneNex.Licensing.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace AlneNex.Licensing;

public static partial class LicenseChecker
{
    public static bool IsValid(IServiceProvider serviceProvider)
    {
        var licenseManager = serviceProvider.GetService<ILicenseManager>();
        return licenseManager!.GetLicenseIsValid();
    }

    /// <summary>
    /// Opens the login window on the trial-warning screen, which tells the remaining days.
    /// </summary>
    public static void ShowDaysRemaining(IServiceProvider serviceProvider)
    {
        Startup.InitializeTrialWindow(serviceProvider);
    }

    public static void Login(IServiceProvider serviceProvider)
    {
        Startup.InitializeLoginWindow(serviceProvider);
    }
}
