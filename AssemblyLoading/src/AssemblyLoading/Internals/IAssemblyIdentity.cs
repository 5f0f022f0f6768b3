/*
 * The name, public key token and culture that together identify an assembly for redirect matching.
 */
#region Namespaces

using System.Globalization;

#endregion

namespace AssemblyLoading.Internals
{
    internal interface IAssemblyIdentity
    {
        string Name { get; }
        byte[] PublicKeyToken { get; }
        CultureInfo Culture { get; }
    }
}
