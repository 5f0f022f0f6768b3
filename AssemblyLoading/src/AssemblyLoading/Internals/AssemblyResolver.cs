/*
 * Resolves a requested display name on behalf of one base assembly. A request for the base
 * assembly itself returns it directly. Any other name is parsed and checked by CanResolve, and its
 * version may be replaced by a registered redirect. Then a .dll and after that an .exe of that
 * short name are probed in the base assembly's folder. Redirects are registered through
 * AddRedirectToReferenced, for example via WithBindingRedirects, before Resolve is called.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

#endregion

namespace AssemblyLoading.Internals
{
    internal sealed partial class AssemblyResolver : IAssemblyResolver
    {
        private readonly Assembly baseAssembly;
        private readonly HashSet<IBindingRedirect> redirects;
        /// <summary>
        /// The directory is computed once, on the first probe, rather than in the constructor.
        /// </summary>
        private readonly Lazy<string> directoryName;
        /// <summary>
        /// The public constructor leaves this null; only the internal constructor sets it.
        /// </summary>
        private readonly IAssemblyValidator validator;

        /// <exception cref="ArgumentNullException"><paramref name="baseAssembly"/> is <see langword="null"/>.</exception>
        public AssemblyResolver(Assembly baseAssembly)
        {
            if (baseAssembly == null) throw new ArgumentNullException(nameof(baseAssembly));
            this.baseAssembly = baseAssembly;
            redirects = new HashSet<IBindingRedirect>();
            directoryName = new Lazy<string>(() => Path.GetDirectoryName(baseAssembly.Location));
        }

        /// <exception cref="ArgumentNullException"><paramref name="validator"/> is <see langword="null"/>.</exception>
        internal AssemblyResolver(Assembly assembly, IAssemblyValidator validator) : this(assembly)
        {
            if (validator == null) throw new ArgumentNullException(nameof(validator));
            this.validator = validator;
        }

        public Assembly Resolve(string assemblyName)
        {
            var baseAssemblyName = this.baseAssembly.GetName();
            // Accepts either the short name or the full display name, ignoring case.
            if (string.Equals(assemblyName, baseAssemblyName.Name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(assemblyName, baseAssemblyName.FullName, StringComparison.OrdinalIgnoreCase))
            {
                return this.baseAssembly;
            }

            // AssemblyName parses the display string, and a malformed string throws here.
            var unknownAssemblyName = new AssemblyName(assemblyName);
            if (!CanResolve(unknownAssemblyName))
            {
                return null;
            }
            var publicKeyToken = unknownAssemblyName.GetPublicKeyToken();
            var culture = unknownAssemblyName.CultureInfo;
            Version version = unknownAssemblyName.Version;
            IBindingRedirect redirect;
            if (TryGetRedirectToReferenced(unknownAssemblyName.Name, publicKeyToken, culture, version, out redirect))
            {
                version = redirect.NewVersion;
            }

            // Order matters: a .dll is tried before an .exe of the same name.
            string[] extensions = new string[2] { "dll", "exe" };
            foreach (string extension in extensions)
            {
                string path = Path.Combine(directoryName.Value, unknownAssemblyName.Name + "." + extension);
                if (TryGetAssemblyOrRedirectToReferenced(path, version, culture, publicKeyToken, out var resultAssembly))
                {
                    return resultAssembly;
                }
            }

            // Neither file matched, so the request is left to other handlers.
            return null;
        }
    }
}
