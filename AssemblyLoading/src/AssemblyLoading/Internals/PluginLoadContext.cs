/*
 * A non-collectible load context, named after the add-in, that finds dependencies through the
 * add-in's dependency file. Load tries three sources in order. First come the shared
 * single-instance libraries in the default context, then any assembly already in the app domain
 * with an identical full name. Last comes the add-in's own dependency path, which is loaded into
 * this context.
 */
#region Namespaces

using System;
using System.Reflection;
using System.Runtime.Loader;
using AlneNex.Module.Resolver.Resolver;

#endregion

namespace AssemblyLoading.Internals
{
    internal sealed class PluginLoadContext : AssemblyLoadContext
    {
        private readonly AssemblyDependencyResolver _resolver;

        /// <summary>
        /// False makes the context non-collectible, so it and its assemblies are never unloaded.
        /// </summary>
        public PluginLoadContext(Type type, string addinName) : base(addinName, false)
        {
            var assemblyPath = type.Assembly.Location;
            _resolver = new AssemblyDependencyResolver(assemblyPath);
        }


        public AssemblyDependencyResolver GetResolver()
        {
            return this._resolver;
        }

        protected override Assembly Load(AssemblyName assemblyName)
        {
            var sharedAssembly = SingleInstanceAssemblyHelper.ResolveIfSingleInstanceAssembly(assemblyName, _resolver);
            if (sharedAssembly != null)
            {
                return sharedAssembly;
            }

            // The full name must match exactly, including version and token, so a different
            // version falls through to a private load.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                if (assembly.FullName == assemblyName.FullName)
                {
                    return assembly;
                }
            }

            var path = this._resolver.ResolveAssemblyToPath(assemblyName);
            // Returning null lets the runtime fall back to the default context.
            return path == null ? null : LoadFromAssemblyPath(path);
        }
    }
}
