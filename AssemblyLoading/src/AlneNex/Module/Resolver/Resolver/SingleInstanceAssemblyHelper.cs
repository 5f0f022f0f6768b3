/*
 * Decides whether a requested library is one that every add-in should share. If so, it returns the
 * copy in the default load context, loading it there first when it is absent. A library qualifies
 * when its short name contains any entry of the public pattern list, which callers may extend
 * before loading starts. PluginLoadContext calls this first, so a shared library never gets a
 * private copy per add-in. A null result sends the caller on to its own lookup, and caught errors
 * are reported through CustomLogger and end as null.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using AlneNex.Module.Resolver.Logger;

#endregion

namespace AlneNex.Module.Resolver.Resolver;

public static class SingleInstanceAssemblyHelper
{
    public static readonly List<string> DefaultSingleInstanceAssemblyPatterns = new();

    static SingleInstanceAssemblyHelper()
    {
        DefaultSingleInstanceAssemblyPatterns.Add("Syncfusion");
        DefaultSingleInstanceAssemblyPatterns.Add("AlneNex.Licensing");
        DefaultSingleInstanceAssemblyPatterns.Add("Xaml.Behaviors");
    }

    public static Assembly ResolveIfSingleInstanceAssembly(AssemblyName assemblyName,
        AssemblyDependencyResolver resolver)
    {
        var assemblyShortName = assemblyName.Name;
        // Matching is a case-sensitive substring test. For example, a short name of
        // "Xaml.Behaviors.Wpf" contains "Xaml.Behaviors" and is shared, while "xaml.behaviors.wpf"
        // is not.
        if (DefaultSingleInstanceAssemblyPatterns.Any(i => assemblyShortName.Contains(i)))
        {
            return ResolveSingleInstanceAssembly(assemblyName, resolver);
        }

        return null;
    }

    private static Assembly ResolveSingleInstanceAssembly(AssemblyName assemblyName, AssemblyDependencyResolver resolver)
    {
        Assembly assembly = null;
        var requestedName = assemblyName.Name;
        try
        {
            // Version is ignored here. Short names are compared ignoring case, and the loop does
            // not stop early, so the last matching default-context assembly wins.
            foreach (var item in AssemblyLoadContext.Default.Assemblies)
            {
                if (string.Equals(item.GetName().Name, requestedName, StringComparison.OrdinalIgnoreCase))
                {
                    assembly = item;
                }
            }

            if (assembly != null)
            {
                return assembly;
            }

            // The path comes from the add-in's dependency file, but the load goes into the default
            // context, so later add-ins find the same copy in the loop above.
            var assemblyPath = resolver.ResolveAssemblyToPath(assemblyName);
            if (assemblyPath != null)
            {
                assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(assemblyPath);
                if (assembly != null)
                {
                    return assembly;
                }

                return null;
            }
        }
        catch (Exception ex)
        {
            // Probe and load errors reach the listeners and are never rethrown.
            CustomLogger.RaiseExceptionOccurred(ex);
        }

        return null;
    }
}
