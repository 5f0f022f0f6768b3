/*
 * Decides whether a requested assembly name should be resolved at all.
 */
#region Namespaces

using System.Reflection;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IAssemblyValidator
    {
        bool CanResolve(AssemblyName assemblyName);
    }
}
