/*
 * Builds a PluginLoadContext from the add-in's assembly and name. On Init, it subscribes this
 * partial class's ResolveEventHandler to the process-wide AssemblyResolve event.
 */
#region Namespaces

using System;

#endregion

namespace AssemblyLoading.Internals
{
    internal sealed partial class PluginResolverInitializer : IResolverInitializer
    {
        private readonly Type type;
        private readonly PluginLoadContext domain;

        public PluginResolverInitializer(Type type, string pluginName)
        {
            this.type = type;
            // The context is created here, before Init can run, so it already exists whenever the
            // handler fires.
            domain = new PluginLoadContext(this.type, pluginName);
        }

        public void Init()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
        }
    }
}
