using System.Reflection;

namespace AddinHost;

/// <summary>
/// The "nothing loaded / not found" marker that the load stages and the shutdown path compare against.
/// </summary>
internal static class AssemblyCache
{
    public static readonly Assembly? LoadedAssembly = null;
}
