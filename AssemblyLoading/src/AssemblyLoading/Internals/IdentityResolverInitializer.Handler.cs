using System;
using System.Reflection;

namespace AssemblyLoading.Internals
{
    internal sealed partial class IdentityResolverInitializer
    {
        private Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            return resolver.Resolve(args.Name);
        }
    }
}
