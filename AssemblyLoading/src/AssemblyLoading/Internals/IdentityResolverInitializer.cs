/*
 * Does the same subscription as the plugin initializer, but uses an AssemblyResolver rooted at the
 * add-in's own assembly. The pluginName argument is accepted and never used.
 */
#region Namespaces

using System;

#endregion

namespace AssemblyLoading.Internals
{
    internal sealed partial class IdentityResolverInitializer : IResolverInitializer
    {
        private readonly Type type;
        private readonly IAssemblyResolver resolver;

        public IdentityResolverInitializer(Type type, string pluginName)
        {
            this.type = type;
            // Probing happens in the folder of this assembly's file, because AssemblyResolver
            // takes its directory from the assembly's location.
            resolver = new AssemblyResolver(this.type.Assembly);
        }

        public void Init()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
        }
    }
}
