/*
 * Defines the non-collectible load context that keeps the add-in's assemblies apart from the
 * host's. A managed load tries three stages in order: the add-in's dependency resolver, then the
 * isolated dependencies folder, then an isolated probe path. AssemblyLookup.NotFound serves
 * as the "not found" marker between stages. Native libraries go through a single path lookup.
 * Anything none of these finds falls back to the runtime's default context and then to the two
 * resolve handlers attached in the constructor.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.Loader;

namespace AddinHost;

/// <summary>
/// Creates the non-collectible <see cref="AssemblyLoadContext"/> for the isolated add-in.
/// </summary>
internal sealed partial class IsolatedLoadContext : AssemblyLoadContext
{
    private readonly string loaderDirectory;
    private readonly string isolatedRootDirectory;
    private readonly AssemblyDependencyResolver addinAssemblyDependencyResolver;
    /// <summary>
    /// Keys compare ignoring case, so names that differ only in case share one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> isolatedManagedDependencyPaths =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly ConcurrentDictionary<string, string> isolatedNativeLibraryPaths =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly IEnumerable<string> resolverInternalTrustedAssemblyNamePatterns = [];

    private readonly IEnumerable<string> isolatedCustomAssemblyFileNames = [
        "Microsoft.Xaml.Behaviors",
        "Syncfusion*",
        "AlneNex.Licensing.*",
        "AlneNex.Licensing",
        "Microsoft.Xaml.Behaviors.DiRoots"
    ];

    private readonly IEnumerable<string> additionalAssemblyNamePatterns = [];

    private readonly IEnumerable<string> hostAssemblyNamePatterns =
        [
        "Autodesk.*",
        "Revit*",
    ];

    /// <param name="loadContextName">Name for the load context.</param>
    /// <param name="addinAssemblyPath">Absolute path to the add-in entry assembly on disk (auto-probing seed).</param>
    /// <param name="isolatedRoot">Absolute path to this add-in's isolated deps folder.</param>
    public IsolatedLoadContext(string loadContextName, string addinAssemblyPath, string isolatedRoot)
        : base(loadContextName, isCollectible: false)
    {
        ArgumentNullException.ThrowIfNull(loadContextName);
        ArgumentNullException.ThrowIfNull(addinAssemblyPath);
        ArgumentNullException.ThrowIfNull(isolatedRoot);

        isolatedRootDirectory = isolatedRoot;

        resolverInternalTrustedAssemblyNamePatterns = GetResolverInternalTrustedAssemblyNamePatterns();
        loaderDirectory = GetLoaderDirectory();
        // AssemblyDependencyResolver reads the .deps.json file beside addinAssemblyPath, so
        // dependencies recorded there resolve to their listed locations.
        this.addinAssemblyDependencyResolver = new AssemblyDependencyResolver(addinAssemblyPath);

        // Handlers are attached after every field is assigned. Resolving fires only after Load
        // returns null and default-context probing fails. The AppDomain handler receives load
        // failures from every context in the process, not only this one.
        Resolving += OnIsolatedContextDependencyResolving;
        AppDomain.CurrentDomain.AssemblyResolve += OnHostFallbackIsolatedDependencyResolve;
    }

    /// <inheritdoc />
    protected override Assembly? Load(AssemblyName assemblyName)
    {
        // Each later stage runs only when the previous one returned the sentinel.
        var resolvedFromAddinContext = TryLoadFromAddinAssemblyResolver(assemblyName);
        if (!ReferenceEquals(resolvedFromAddinContext, AssemblyLookup.NotFound))
        {
            return resolvedFromAddinContext;
        }

        var resolvedFromIsolatedFolder = TryLoadFromIsolatedDependencies(assemblyName);
        if (!ReferenceEquals(resolvedFromIsolatedFolder, AssemblyLookup.NotFound))
        {
            return resolvedFromIsolatedFolder;
        }

        var resolvedIsolatedProbePath = TryResolveIsolatedProbePath(assemblyName);
        // Returning null lets the runtime try the default context, so an assembly found in none of
        // the isolated locations is shared with the host.
        return resolvedIsolatedProbePath is not null
            ? LoadFromAssemblyPath(resolvedIsolatedProbePath)
            : null;
    }

    /// <inheritdoc />
    protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
    {
        var resolvedPath = TryResolveUnmanagedDllPath(unmanagedDllName);

        // IntPtr.Zero makes the runtime fall back to its normal native library probing.
        return resolvedPath is not null
            ? LoadUnmanagedDllFromPath(resolvedPath)
            : IntPtr.Zero;
    }
}
