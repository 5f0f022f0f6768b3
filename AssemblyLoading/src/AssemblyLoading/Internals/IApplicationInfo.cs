/*
 * Describes the host application by its name, type name and main assembly.
 */
#region Namespaces

using System.Reflection;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IApplicationInfo
    {
        string ApplicationName { get; }
        string ApplicationTypeName { get; }
        Assembly MainAssembly { get; }
    }
}
