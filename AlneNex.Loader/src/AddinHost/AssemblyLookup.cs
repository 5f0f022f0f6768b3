using System.Reflection;

namespace AddinHost;

/// <summary>
/// The "nothing loaded / not found" marker that the load stages and the shutdown path compare against.
/// </summary>
internal static class AssemblyLookup
{
    public static readonly Assembly? NotFound = null;
}
