/*
 * Holds the five names that identify one isolated add-in and derives the file names and the load
 * context name from them. CreateFor reads the loader assembly name from the entry type and fills
 * in defaults for the add-in assembly and the application class. IsEquivalentTo compares all five
 * names exactly.
 */
namespace AddinHost;

/// <summary>
/// Names of the isolated add-in, its loader assembly, its dependencies folder and its application entry type.
/// </summary>
internal sealed partial class AddinConfiguration
{
    private readonly string pluginName;
    private readonly string addinAssemblyName;
    private readonly string loaderAssemblyName;
    private readonly string isolatedDependenciesFolderName;
    private readonly string isolatedApplicationFullClassName;

    private AddinConfiguration(
        string pluginName,
        string addinAssemblyName,
        string loaderAssemblyName,
        string isolatedDependenciesFolderName,
        string isolatedApplicationFullClassName)
    {
        this.pluginName = RequireValue(pluginName, "pluginName");
        this.addinAssemblyName = RequireValue(addinAssemblyName, "addinAssemblyName");
        this.loaderAssemblyName = RequireValue(loaderAssemblyName, "loaderAssemblyName");
        this.isolatedDependenciesFolderName = RequireValue(isolatedDependenciesFolderName, "isolatedDependenciesFolderName");
        this.isolatedApplicationFullClassName = RequireValue(isolatedApplicationFullClassName, "isolatedApplicationFullClassName");
    }

    public string PluginName => pluginName;

    public string AddinAssemblyName => addinAssemblyName;

    public string LoaderAssemblyName => loaderAssemblyName;

    public string IsolatedDependenciesFolderName => isolatedDependenciesFolderName;

    public string IsolatedApplicationFullClassName => isolatedApplicationFullClassName;

    /// <summary>
    /// Example: an AddinAssemblyName of "Foo" gives "Foo.dll"; the suffix is always appended.
    /// </summary>
    public string AddinAssemblyFileName => AddinAssemblyName + ".dll";

    public string LoaderAssemblyFileName => LoaderAssemblyName + ".dll";

    /// <summary>
    /// The load context is named after the plugin, not the assembly, so two configurations with the
    /// same plugin name produce the same context name.
    /// </summary>
    public string LoadContextName => PluginName;

    public static AddinConfiguration CreateFor<TLoaderEntryPoint>(
        string pluginName,
        string isolatedDependenciesFolderName,
        string? addinAssemblyName = null,
        string? isolatedApplicationFullClassName = null)
    {
        // GetName().Name can be null; that case throws rather than producing an empty loader name.
        var loaderAssemblyName = typeof(TLoaderEntryPoint).Assembly.GetName().Name
                                 ?? throw new InvalidOperationException("Could not read loader assembly name from entry point type.");
        // Blank or whitespace arguments count as omitted. Example: a pluginName of "Foo" with no
        // other names gives the add-in assembly "Foo" and the application class "Foo.Main", while
        // passing "Foo.App" keeps that class instead.
        var resolvedAddinAssemblyName = string.IsNullOrWhiteSpace(addinAssemblyName) ? pluginName : addinAssemblyName;
        return new AddinConfiguration(
            pluginName,
            resolvedAddinAssemblyName,
            loaderAssemblyName,
            isolatedDependenciesFolderName,
            string.IsNullOrWhiteSpace(isolatedApplicationFullClassName) ? pluginName + ".Main" : isolatedApplicationFullClassName);
    }

    public bool IsEquivalentTo(AddinConfiguration? other)
    {
        if (other is null)
        {
            return false;
        }

        // The comparison is ordinal and case-sensitive, so "Foo" and "foo" make two configurations
        // non-equivalent.
        return string.Equals(PluginName, other.PluginName, StringComparison.Ordinal)
               && string.Equals(AddinAssemblyName, other.AddinAssemblyName, StringComparison.Ordinal)
               && string.Equals(LoaderAssemblyName, other.LoaderAssemblyName, StringComparison.Ordinal)
               && string.Equals(IsolatedDependenciesFolderName, other.IsolatedDependenciesFolderName, StringComparison.Ordinal)
               && string.Equals(IsolatedApplicationFullClassName, other.IsolatedApplicationFullClassName, StringComparison.Ordinal);
    }
}
