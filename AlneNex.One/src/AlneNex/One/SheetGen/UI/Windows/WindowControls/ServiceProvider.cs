/*
 * Keeps the sheet manager's open windows, so a second run of a command finds its window and
 * brings it forward instead of opening another. A window is kept under each interface it
 * implements and dropped when it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace AlneNex.One.disGeneratedServiceProvider;

public static class mtdServiceProvider
{
    private static readonly Dictionary<Type, object> Services = new();

    public static T GetService<T>() where T : class =>
        Services.TryGetValue(typeof(T), out var service) ? service as T : null;

    public static void SetService(object service)
    {
        foreach (var type in service.GetType().GetInterfaces())
            Services[type] = service;
        if (service is Window window)
            window.Closed += (_, _) => Remove(service);
    }

    public static void Remove(object service)
    {
        foreach (var type in service.GetType().GetInterfaces())
            if (Services.TryGetValue(type, out var kept) && ReferenceEquals(kept, service))
                Services.Remove(type);
    }
}
