/*
 * Maps an assembly display name to an assembly, or to null when it cannot be found.
 */
#region Namespaces

using System.Reflection;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IAssemblyResolver
    {
        Assembly Resolve(string assemblyName);
    }
}
