using System;
using System.Reflection;
using AlneNex.Module.Resolver.Logger;

namespace AssemblyLoading.Internals
{
    internal sealed partial class PluginResolverInitializer
    {
        /// <summary>
        /// A name that the add-in's dependency file lists is loaded into the add-in's own context.
        /// </summary>
        private Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                var path = domain.GetResolver().ResolveAssemblyToPath(new AssemblyName(args.Name));
                return path == null ? null : domain.LoadFromAssemblyPath(path);
            }
            catch (Exception ex)
            {
                CustomLogger.RaiseExceptionOccurred(ex);
                return null;
            }
        }
    }
}
