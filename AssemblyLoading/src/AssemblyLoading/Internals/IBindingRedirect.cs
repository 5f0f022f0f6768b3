/*
 * Describes a redirect for one assembly identity; AssemblyResolver probes with NewVersion when a
 * redirect matches.
 */
#region Namespaces

using System;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IBindingRedirect
    {
        IAssemblyIdentity AssemblyIdentity { get; }
        Version OldVersion { get; }
        Version NewVersion { get; }
    }
}
