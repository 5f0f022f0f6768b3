/*
 * Creates a PluginResolverInitializer for the given add-in type and name, then subscribes its
 * handler. The parameterless Init subscribes the same initializer again.
 */
#region Namespaces

using System;
using AssemblyLoading.Internals;

#endregion

namespace AlneNex.Module.Resolver
{
    public sealed class AssemblyResolverService : IAssemblyResolverService
    {
        private IResolverInitializer internalService;

        public void Init(Type type, string pluginName)
        {
            internalService = new PluginResolverInitializer(type, pluginName);
            internalService.Init();
        }

        /// <summary>
        /// Needs a prior call to Init(Type, string); until then internalService is null and this
        /// throws NullReferenceException.
        /// </summary>
        public void Init()
        {
            internalService.Init();
        }
    }
}
