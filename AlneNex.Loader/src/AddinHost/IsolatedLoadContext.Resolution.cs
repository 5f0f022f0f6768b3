using System.Reflection;
using System.Runtime.Loader;

namespace AddinHost;

internal sealed partial class IsolatedLoadContext
{
    private IEnumerable<string> GetResolverInternalTrustedAssemblyNamePatterns()
    {
        return isolatedCustomAssemblyFileNames.Concat(additionalAssemblyNamePatterns).ToArray();
    }

    private static string GetLoaderDirectory()
    {
        return Path.GetDirectoryName(typeof(IsolatedLoadContext).Assembly.Location) ?? AppContext.BaseDirectory;
    }

    /// <summary>Revit's own assemblies always come from the host.</summary>
    private bool IsHostAssembly(AssemblyName assemblyName)
    {
        return Matches(assemblyName.Name, hostAssemblyNamePatterns);
    }

    private Assembly? TryLoadFromAddinAssemblyResolver(AssemblyName assemblyName)
    {
        if (IsHostAssembly(assemblyName))
        {
            return AssemblyLookup.NotFound;
        }

        var path = addinAssemblyDependencyResolver.ResolveAssemblyToPath(assemblyName);
        return path is not null && File.Exists(path) ? LoadFromAssemblyPath(path) : AssemblyLookup.NotFound;
    }

    private Assembly? TryLoadFromIsolatedDependencies(AssemblyName assemblyName)
    {
        if (IsHostAssembly(assemblyName) || assemblyName.Name is null)
        {
            return AssemblyLookup.NotFound;
        }

        var path = isolatedManagedDependencyPaths.GetOrAdd(assemblyName.Name, name => Path.Combine(isolatedRootDirectory, name + ".dll"));
        return File.Exists(path) ? LoadFromAssemblyPath(path) : AssemblyLookup.NotFound;
    }

    /// <summary>
    /// The libraries that every add-in keeps apart (behaviours, grids, licensing) may also lie beside the loader.
    /// </summary>
    private string? TryResolveIsolatedProbePath(AssemblyName assemblyName)
    {
        if (!Matches(assemblyName.Name, resolverInternalTrustedAssemblyNamePatterns))
        {
            return null;
        }

        var path = Path.Combine(loaderDirectory, assemblyName.Name + ".dll");
        return File.Exists(path) ? path : null;
    }

    private string? TryResolveUnmanagedDllPath(string unmanagedDllName)
    {
        var path = isolatedNativeLibraryPaths.GetOrAdd(unmanagedDllName, name =>
            addinAssemblyDependencyResolver.ResolveUnmanagedDllToPath(name) ?? Path.Combine(isolatedRootDirectory, name));
        return File.Exists(path) ? path : null;
    }

    private Assembly? OnIsolatedContextDependencyResolving(AssemblyLoadContext context, AssemblyName assemblyName)
    {
        if (IsHostAssembly(assemblyName))
        {
            return null;
        }

        var path = Path.Combine(loaderDirectory, assemblyName.Name + ".dll");
        return File.Exists(path) ? context.LoadFromAssemblyPath(path) : null;
    }

    /// <summary>
    /// A request from outside this context for an assembly that this context already holds gets that copy.
    /// </summary>
    private Assembly? OnHostFallbackIsolatedDependencyResolve(object? sender, ResolveEventArgs args)
    {
        var requested = new AssemblyName(args.Name);
        return Assemblies.FirstOrDefault(assembly =>
            string.Equals(assembly.GetName().Name, requested.Name, StringComparison.OrdinalIgnoreCase));
    }

    private static bool Matches(string? name, IEnumerable<string> patterns)
    {
        return name is not null && patterns.Any(pattern => pattern.EndsWith('*')
            ? name.StartsWith(pattern.TrimEnd('*'), StringComparison.OrdinalIgnoreCase)
            : string.Equals(name, pattern, StringComparison.OrdinalIgnoreCase));
    }
}
